/*
 * In Awake, applies the first preset rectangle as this object's GUITexture pixel inset; an empty
 * array leaves the inset unchanged.
 */
using UnityEngine;
using System;
using Paladin.Util;

[Serializable]
public class DynamicAdjustGUITexture : MonoBehaviour {
	
	//0:960 640
	public Rect[] textureRect;
	
	//1:1024 768
	private int ID_960_640 = 0;
	private int ID_1024_768 = 1;
	
	void Awake(){
	
		if(textureRect.Length ==0)return;
		
		gameObject.guiTexture.pixelInset = textureRect[ID_960_640];
	}
}
