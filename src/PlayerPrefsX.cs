/*
 * Stores arrays of bools, ints, floats and strings, plus Vector3 values, under one PlayerPrefs
 * string key each by joining the elements with a separator, and splits and converts them back on
 * read. Setters refuse an empty array and return false when PlayerPrefs throws. Getters return an
 * empty array, or a filled default array, when the key is missing.
 */
using UnityEngine;
using System;
using System.Text;

public static class PlayerPrefsX {
	
	public static bool SetVector3(string key, Vector3 vector) {
		// Saved as a three-element float array, so GetFloatArray on the same key returns x, y, z.
		return SetFloatArray(key, new float[3]{ vector.x, vector.y, vector.z });																																																			   
	}
	
	public static Vector3 GetVector3(string key) {
		
		float[] floatArray = GetFloatArray(key);
		
		// A missing key gives an empty array here and so Vector3.zero; elements beyond the third
		// are ignored.
		if(floatArray.Length < 3)
			return Vector3.zero;
		
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}
	
	public static bool SetBoolArray(string key, params bool[] boolArray) {
		
		if(boolArray.Length == 0)
			return false;
		
		StringBuilder stringBuilder = new StringBuilder();
		// Adds '|' after every element but the last: {true, false} is stored as "True|False",
		// which Convert.ToBoolean reads back.
		for(int i = 0; i < boolArray.Length - 1; i++)
			stringBuilder.Append(boolArray[i]).Append("|");
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		
		try {
			// An exception from PlayerPrefs is logged only in debug builds and turned into a false
			// return.
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch(Exception exception) {
			if(Debug.isDebugBuild)
				Debug.Log(exception);
			return false;
		}
		
		return true;
	}
	
	public static bool[] GetBoolArray(string key) {
		
		if(PlayerPrefs.HasKey(key)) {
			// Splits on the same '|' used when writing; an entry other than a boolean text makes
			// Convert.ToBoolean throw.
			string[] boolStringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			bool[] boolArray = new bool[boolStringArray.Length];
			for(int i = 0; i < boolStringArray.Length; i++)
				boolArray[i] = Convert.ToBoolean(boolStringArray[i]);
			return boolArray;
		}
		
		return new bool[0];
	}
	
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		
		// An existing key wins even when its stored array is shorter or longer than defaultSize.
		if(PlayerPrefs.HasKey(key))
			return GetBoolArray(key);
		
		bool[] boolArray = new bool[defaultSize];
		for(int i = 0; i < defaultSize; i++)
			boolArray[i] = defaultValue;
		
		return boolArray;
	}
	
	public static bool SetIntArray(string key, params int[] intArray) {
		
		if(intArray.Length == 0)
			return false;
		
		StringBuilder stringBuilder = new StringBuilder();
		for(int i = 0; i < intArray.Length - 1; i++)
			stringBuilder.Append(intArray[i]).Append("|");
		stringBuilder.Append(intArray[intArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch(Exception exception) {
			if(Debug.isDebugBuild)
				Debug.Log(exception);
			return false;
		}
		
		return true;
	}
	
	public static int[] GetIntArray(string key) {
		
		if(PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			int[] intArray = new int[stringArray.Length];
			for(int i = 0; i < stringArray.Length; i++)
				intArray[i] = Convert.ToInt32(stringArray[i]);
			return intArray;
		}
		
		return new int[0];
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		
		if(PlayerPrefs.HasKey(key))
			return GetIntArray(key);
		
		int[] intArray = new int[defaultSize];
		for(int i = 0; i < defaultSize; i++)
			intArray[i] = defaultValue;
		
		return intArray;
	}
	
	public static bool SetFloatArray(string key, params float[] floatArray) {
		
		if(floatArray.Length == 0)
			return false;
		
		StringBuilder stringBuilder = new StringBuilder();
		for(int i = 0; i < floatArray.Length - 1; i++)
			stringBuilder.Append(floatArray[i]).Append("|");
		stringBuilder.Append(floatArray[floatArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch(Exception exception) {
			if(Debug.isDebugBuild)
				Debug.Log(exception);
			return false;
		}
		
		return true;
	}
	
	public static float[] GetFloatArray(string key) {
		
		if(PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			float[] floatArray = new float[stringArray.Length];
			for(int i = 0; i < stringArray.Length; i++)
				floatArray[i] = Convert.ToSingle(stringArray[i]);
			return floatArray;
		}
		
		return new float[0];
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		
		if(PlayerPrefs.HasKey(key))
			return GetFloatArray(key);
		
		float[] floatArray = new float[defaultSize];
		for(int i = 0; i < defaultSize; i++)
			floatArray[i] = defaultValue;
		
		return floatArray;
	}
	
	/// <summary>
	/// The separator must not occur in any element: {"a|b", "c"} saved with '|' reads back as three
	/// elements.
	/// </summary>
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		
		if(stringArray.Length == 0)
			return false;
		
		try {
			PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
		}
		catch(Exception exception) {
			if(Debug.isDebugBuild)
				Debug.Log(exception);
			return false;
		}
		
		return true;
	}
	
	public static bool SetStringArray(string key, params string[] stringArray) {
		
		// Uses a newline as separator, the same one the one-argument GetStringArray splits on.
		if(!SetStringArray(key, "\n"[0], stringArray))
			return false;
		
		return true;
	}
	
	public static string[] GetStringArray(string key, char separator) {
		
		if(PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key).Split(separator);
		
		return new string[0];
	}
	
	public static string[] GetStringArray(string key) {
		
		if(PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key).Split("\n"[0]);
		
		return new string[0];
	}
	
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		
		if(PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key).Split(separator);
		
		// Every slot gets the same defaultValue; defaultSize 0 gives an empty array.
		string[] stringArray = new string[defaultSize];
		for(int i = 0; i < defaultSize; i++)
			stringArray[i] = defaultValue;
		
		return stringArray;
	}
	
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		
		return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
	}
}
