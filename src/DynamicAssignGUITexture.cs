/*
 * On Start, sets this object's GUITexture from the first entry of guiTextures, and SetOtherTexture
 * switches it to the first entry of guiTexturesOther. Only index 0 of either array is read, and an
 * empty array leaves the texture unchanged.
 */
using UnityEngine;
using System;
using Paladin.Util;

[Serializable]
public class DynamicAssignGUITexture : MonoBehaviour {
	public Texture2D[] guiTextures;
	
	//0:Android
	//1:IOS(COMMON)
	//2:ANDROID TABLET
	//3:IOS IPAD 
	private	int ID_ANDROID 	= 0;
	private int ID_IOS 		= 1;
	private	int ID_ANDROID_TABLET 	= 2;
	private int ID_IOS_IPAD 		= 3;
	
	public Texture2D[] guiTexturesOther;
	
	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
		if(guiTextures.Length == 0)return;
		gameObject.guiTexture.texture = guiTextures[ID_ANDROID];
    }
	
	public void SetOtherTexture(){
		if(guiTexturesOther.Length ==0)return;
		if(guiTexturesOther[ID_ANDROID] != null)gameObject.guiTexture.texture = guiTexturesOther[ID_ANDROID];
	}
}
