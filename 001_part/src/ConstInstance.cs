using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Global game state and settings. The instance lives on the first scene's object and survives scene loads,
/// holding the loading fade that every scene change goes through.
/// </summary>
[Serializable]
public class ConstInstance : MonoBehaviour {
	public static ConstInstance instance;
	
	public LevelLoadFade levelLoadFade;
	
	public static Local buildLocal = Local.en_US;
	
	public static bool isFadeLoadingLevel = false;
	
	public static string beforeSceneName = string.Empty;
	
	static readonly string[] loadingTips = {
		"Aim for the head: a headshot takes an enemy down with one bullet and earns extra score.",
		"Stars earned in a level turn into coins; spend them on new guns and ammo in the store.",
		"Hold your breath before you fire: a steady scope makes every shot count.",
		"Grenades clear a group of enemies at once. Keep a few for the last wave.",
		"Your armour absorbs damage until it is gone. Buy more between levels.",
	};
	
	void Awake(){
		if(instance != null && instance != this){
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	void OnLevelWasLoaded(int level){
		if(Debug.isDebugBuild)Debug.Log("OnLevelWasLoaded " + Application.loadedLevelName + ", beforeSceneName = " + beforeSceneName);
	}
	
	public static string getLoadingTip(){
		return loadingTips[UnityEngine.Random.Range(0, loadingTips.Length)];
	}
	
	public static Texture getLoadingTipTexture(){
		return Resources.Load("LoadingTip/tip_" + buildLocal + "_" + UnityEngine.Random.Range(0, loadingTips.Length), typeof(Texture2D)) as Texture;
	}
}
