/*
 * Appends timestamped UTF-16 text to one log file through static state that every caller shares.
 * InitLogFiles stores the path, turns logging on and writes a start marker. After that, each write
 * reopens the file in append mode through newLogFiles. It then writes a header of the current
 * universal time plus two tabs, then the text, and closes the stream again. Before InitLogFiles
 * runs, newLogFiles opens nothing and IsOpen stays false, so every write is skipped.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text; 

namespace LogBase
{
	public class Logout
	{
		static private string Path = null;
		static private string FileName = null;
		static private FileStream fs;
		static private bool IsOpen = false;
		static private bool IsUse = false;  // Log是否使用

		/// <summary>
		/// These constructors only set static fields, so any instance changes the state seen by all
		/// callers.
		/// </summary>
		public Logout()
		{
		    IsOpen = false;
		    IsUse = false;

		}
		public Logout(string path, string filename)
		{
			Path = path;
			FileName = filename;
		}		   
	
		static public void newLogFiles()
		{
		    if (IsUse)
		    {
		        // FileMode.Append creates the file if it is missing and writes at its end, so
		        // lines accumulate across open/close cycles.
		        fs = new FileStream(Path + "/" + FileName, FileMode.Append);
		        IsOpen = true;
		    }
		        
		}
        
        static public void InitLogFiles(string path, string filename)
        {

            IsUse = true;
            Path = path;
            FileName = filename;

            newLogFiles();
            // The blank line and marker separate this run from earlier content in the file.
            // AddText closes the stream, so IsOpen is false when this returns.
            AddSpaceLine();
            AddText("**Start**\r\n\r\n");
        }

        static public void closeLogFiles()
		{
			fs.Close();
		    IsOpen = false;
		}

        static public void AddTextWrap(string value)
        {
            if (IsOpen)
            {
                byte[] t_str = (new UnicodeEncoding()).GetBytes(value);
                string t_lineH = DateTime.Now.ToString("U") + ":\t\t";
                byte[] line_Header = (new UnicodeEncoding()).GetBytes(t_lineH);
                
                fs.Write(line_Header, 0, line_Header.Length);
                fs.Write(t_str, 0, t_str.Length);

                AddSpaceLine();
                
                // Every write ends by closing, so newLogFiles must run before the next write, as
                // Connector.WriteLog does.
                closeLogFiles();
            }
        }
        
        static public void AddText(string value)
        {
            if(IsOpen)
            {
                byte[] t_str = (new UnicodeEncoding()).GetBytes(value);
                string t_lineH = DateTime.Now.ToString("U") + ":\t\t";
                byte[] line_Header = (new UnicodeEncoding()).GetBytes(t_lineH);

                fs.Write(line_Header, 0, line_Header.Length);
                fs.Write(t_str, 0, t_str.Length);
                closeLogFiles();
            }
        }

        static private void  AddSpaceLine()
        {
            if (IsOpen)
            {
                byte[] t_str = (new UnicodeEncoding()).GetBytes("\r\n");
                fs.Write(t_str, 0, t_str.Length);
            }
        }

        static public bool Open
        {
            set { IsOpen = value; }
            get { return IsOpen; }
        }
		
	}
}
