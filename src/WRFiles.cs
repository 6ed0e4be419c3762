/*
 * Reads and writes raw bytes for the single path given at construction, and converts between
 * strings and UTF-8 bytes so text can pass through the same byte methods.
 */
using System.IO;
using UnityEngine;

public class WRFiles{
	
	private string fileName;
	public WRFiles(string filename){
		this.fileName = filename;
	}
	
	public static void CheckDirectory(string directory_exists){
		if(!Directory.Exists(directory_exists)){
			Directory.CreateDirectory(directory_exists);
		}
	}
	
	/// <summary>
	/// Returns a buffer of length bytes, shrunk to fs.Length - idx when idx + length runs past the
	/// end; e.g. length 100 and idx 0 on a 40-byte file gives 40 bytes. A missing file is logged
	/// and yields a zero-filled buffer of the requested length.
	/// </summary>
	public byte[] ReadData(int idx, int length){
		byte[] datas = new byte[length];
		int numBytesToRead = 0;
		int numBytesRead = 0;
		int availableBytes = 0;
		
		
		if(File.Exists(fileName)){
			FileStream fs = File.OpenRead(fileName);
			
			try{
				
				if(fs != null){
					if(idx + length > fs.Length)
					{
						availableBytes = (int)fs.Length - idx;
						datas = new byte[availableBytes];
					}
					else
					{
						availableBytes = length;
					}
					
					// Read returns 0 at end of stream, which ends the loop.
					while((numBytesToRead = fs.Read(datas, numBytesRead, availableBytes - numBytesRead)) > 0)
					{
						numBytesRead +=  numBytesToRead;
					}
				}
			}
			finally
			{
				// Closing in finally releases the file handle even when Read throws.
				fs.Close();
			}
		}
		else
		{
			Debug.Log("*error - Read(  " + fileName + " )  The source file does not exist.");
		}
		return datas;
	}
	
	public void WriteData(int idx, byte[] datas)
	{
		// File.Create truncates an existing file, so the whole file is replaced by datas.
		FileStream fs = File.Create(fileName);
		try
		{
			if(fs != null)
			{
				fs.Write(datas, 0, datas.Length);
			}
		}
		finally
		{
			fs.Close();
		}
	}
	
	/// <summary>
	/// Pairs with ByteArrayToString; both use UTF-8, so text round-trips through WriteData and
	/// ReadData.
	/// </summary>
	public static byte[] StringToByteArray(string str)
	{
		System.Text.UTF8Encoding encoding=new System.Text.UTF8Encoding();
	    return encoding.GetBytes(str);
	}

	public static string ByteArrayToString(byte[] datas)
	{
		System.Text.UTF8Encoding encoding=new System.Text.UTF8Encoding();
	    return encoding.GetString(datas);
	}

}
