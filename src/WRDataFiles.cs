/*
 * Saves and loads one GameObject's values as a comma-separated string of floats. Setting SaveData
 * or LoadData triggers one pass in the next Update. A save gathers the string from this object's
 * components through a "DataOut" message. A load parses the stored text into floats and hands them
 * back through "DataIn". The file name is built from the scene, the ancestor names and fileName.
 */
using UnityEngine;
using System.Collections;//hashTable - DataIn,DataOut


public class WRDataFiles : MonoBehaviour {


	public bool SaveData;
	public bool LoadData;
	public string fileName = string.Empty;
	public string pathName = string.Empty;
	private WRFiles EditData;//存檔檔案
	public string Datas = string.Empty;
	public int DataSize = 512;
	
	public void GetPathFilesName(string  filesname )
	{
		string parentName = string.Empty;
		// The loop stops before the root. For root/A/B/this it gives "A_B_", so the root name is
		// never part of the path.
		for(var ptN=transform.parent ;ptN!=null && ptN.parent!=null;ptN =ptN.parent)
		{
			parentName = ptN.name+"_"+parentName;
		}
		
		
		pathName = Application.dataPath +"/../DataSave/";
		WRFiles.CheckDirectory(pathName);
		pathName=pathName+ Application.loadedLevelName+"_"+parentName+filesname;
		Debug.Log(pathName);
	}	
	
	public void SetData(string datas){
		Datas = datas;
	}
	// Use this for initialization
	void Start () {
		if(fileName == string.Empty)
			fileName = transform.name+".txt";
	}
	
	// Update is called once per frame
	void Update () {
	
		if(SaveData){
			SaveData = false;
			
			var ht = new Hashtable();
			transform.SendMessage("DataOut",ht,SendMessageOptions.DontRequireReceiver);
			Datas = (string)ht["DataOut"];
			
			GetPathFilesName(fileName);		
			// The file object is built from the first path computed and is then reused for every
			// later save and load.
			if(EditData==null)
				EditData = new WRFiles(pathName);
			EditData.WriteData(0,WRFiles.StringToByteArray(Datas));
			
		}
		
		if(LoadData){
			LoadData = false;		
			
			GetPathFilesName(fileName);		
			if(EditData==null)
				EditData = new WRFiles(pathName);
			// A file not saved yet reads as zero bytes, which are no data.
			Datas = WRFiles.ByteArrayToString(EditData.ReadData(0,DataSize)).TrimEnd('\0');
			
			var datasArray = Datas.Split(new char[1]{','},System.StringSplitOptions.RemoveEmptyEntries);
			var ips = new float[datasArray.Length];
			for(var loop=0;loop<datasArray.Length;loop++){
				ips[loop] = System.Convert.ToSingle(datasArray[loop]);
			}
			transform.SendMessage("DataIn",ips,SendMessageOptions.DontRequireReceiver);
		}
		
	}
}
