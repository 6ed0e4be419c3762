using UnityEngine;
using System;
using Paladin.Util;

[Serializable]
public class AnimatedTextureUV : MonoBehaviour {
	// first, computes UV coordinates based on the uvAnimationTileX (and Y) settings
	// then it sets the renderer's material texture offset.
	// this is meant to be attached to materials with non-tiling texture based animation
	
	public int uvAnimationTileX = 4; //Here you can place the number of columns of your sheet.
	public int uvAnimationTileY = 2; //Here you can place the number of rows of your sheet.
	public bool playOnce = true; //Just set this to true if you want to play the animation only once. Very useful for special effects
	public float framesPerSecond = 2; //Write here how many frames per second you want. Use a higher number if you use more columns.
	
	public void SetPlayOnceTime(float time){
		playOnceTime = time;
		realTime = Time.realtimeSinceStartup;
	}
	
	void Start(){
		if(playOnce)
			animateOnce(framesPerSecond);
		else
			animateLoop(framesPerSecond);
	}
	
	public void animateOnce(float playTime){		
		framesPerSecond = playTime;
		index = -1;
		playOnceTime = 0;   
		playOnce = true;
		realTime = Time.realtimeSinceStartup;
		Update();
	}//function animateOnce
	
	public void animateLoop(float playTime){		
		framesPerSecond = playTime;
		index = -1;
       
		playOnce = false;
		Update();
	}
	
	private int index = -1; //Current index in the sheet
	private float playOnceTime = 0;
	
	
	public float realTime =0;
	
	void Update (){
		
	int newIndex = 0;
	
	if (playOnce)
	{
		// Real elapsed time is scaled by timeScale, so a paused game also pauses one-shot effects.
		realTime = (Time.realtimeSinceStartup-realTime) * Time.timeScale;
		playOnceTime += realTime;
		realTime = Time.realtimeSinceStartup;
		if(playOnceTime > framesPerSecond)
		{
			// After one pass the object is deactivated, not destroyed.
			gameObject.active = false;
			return;
		}
		// Here framesPerSecond holds the total play length in seconds, so the index covers all
		// tiles over that time; with a 4x2 sheet over 2 s, 1.1 s gives frame 4.
		newIndex = (int)(playOnceTime * (uvAnimationTileX * uvAnimationTileY) / framesPerSecond);
		
	}else{
		newIndex = (int)(Time.time * framesPerSecond);
	}
        
		//calculate index
		if(newIndex!=index){
			index = newIndex;
		}else{
			return;
		}
        index = index % (uvAnimationTileX * uvAnimationTileY);
        
        // size of every tile
        Vector2 size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        
        // split into horizontal and vertical index
        int uIndex = index % uvAnimationTileX;
        int vIndex = index / uvAnimationTileX;
        
        // build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.
        Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
        renderer.material.SetTextureOffset ("_MainTex", offset);
        renderer.material.SetTextureScale  ("_MainTex", size);
    }
}
