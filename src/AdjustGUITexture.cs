/*
 * Swaps this object's GUITexture image to an array entry picked by index; indices past the end and
 * null entries change nothing.
 */
using UnityEngine;
using System;
using Paladin.Util;

[Serializable]
public class AdjustGUITexture : MonoBehaviour 
{
	public Texture2D[] guiTextures;
	
	void Awake(){
	}
	
	public void setTextureByIdx(int _idx){
		if(_idx >= guiTextures.Length)return;
		if(guiTextures[_idx] != null)gameObject.guiTexture.texture = guiTextures[_idx];
	}
}
