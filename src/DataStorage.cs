/*
 * Returns Android storage paths as strings through JNI. One method reads android.os.Environment
 * directly and takes the path of the returned File. The other two call static methods of a Java
 * DataStorage helper, and the internal-path method passes the current activity to it. Each method
 * is stateless, builds its Java references on every call and logs its steps in debug builds.
 */
using UnityEngine;
using System;

/// <summary>
/// Data storage.
/// 包括诸如cache, databases, externalStorages, externalStoragePublicDirectory, internalStoragePath这些存放数据的路径
/// </summary>
public class DataStorage {
	/// <summary>
	/// Gets the external storage directory.
	/// </summary>
	/// <returns>The external storage directory.</returns>
	public static string getExternalStorageDirectory(){		
		UnityEngine.AndroidJavaClass cls_Env = new UnityEngine.AndroidJavaClass("android.os.Environment");
		if (UnityEngine.Debug.isDebugBuild) {
	        UnityEngine.Debug.Log("DataStorage cls_Env = " + cls_Env);
		}
		// Environment returns a java.io.File; getPath below turns it into the string handed back
		// to the caller.
		UnityEngine.AndroidJavaObject obj_File = cls_Env.CallStatic<UnityEngine.AndroidJavaObject>("getExternalStorageDirectory");
		if (UnityEngine.Debug.isDebugBuild) {
	        UnityEngine.Debug.Log("DataStorage obj_File = " + obj_File);
		}

		String str_path  = obj_File.Call<string>("getPath");
		if (UnityEngine.Debug.isDebugBuild) {
	        UnityEngine.Debug.Log("DataStorage str_path = "+ str_path);
		}
		return str_path;
	}//end getExternalStorageDirectory
	
	public static string getExternalStoragePath(){
		UnityEngine.AndroidJavaClass cls_DataStorage = new UnityEngine.AndroidJavaClass("com.paladin.ut.DataStorage");
		if (UnityEngine.Debug.isDebugBuild) {
	        UnityEngine.Debug.Log("DataStorage cls_DataStorage = " + cls_DataStorage);
		}
		// Unlike the internal-path call, this helper call takes no activity argument.
		String str_path  = cls_DataStorage.CallStatic<string>("getExternalStoragePath");
		if (UnityEngine.Debug.isDebugBuild) {
	        UnityEngine.Debug.Log("DataStorage str_path = "+ str_path);
		}
		return str_path;
	}//end getExternalStoragePath

	/// <summary>
	/// Gets the internal storage path.
	/// </summary>
	/// <returns>The internal storage path.</returns>
	public static string getInternalStoragePath(){
        UnityEngine.AndroidJavaClass cls_UnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
		UnityEngine.AndroidJavaObject obj_Activity =  cls_UnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
		if (UnityEngine.Debug.isDebugBuild) {
        	UnityEngine.Debug.Log("obj_Activity = " + obj_Activity);
        }
		
		UnityEngine.AndroidJavaClass cls_DataStorage = new UnityEngine.AndroidJavaClass("com.paladin.ut.DataStorage");
		if (UnityEngine.Debug.isDebugBuild) {
	        UnityEngine.Debug.Log("DataStorage cls_DataStorage = " + cls_DataStorage);
		}
		// The current activity is the helper's only argument; the returned string is passed back
		// unchanged.
		String str_path  = cls_DataStorage.CallStatic<string>("getInternalStoragePath",obj_Activity);
		if (UnityEngine.Debug.isDebugBuild) {
	        UnityEngine.Debug.Log("DataStorage str_path = "+ str_path);
		}
		return str_path;

	}//end getInternalStoragePath	
}
