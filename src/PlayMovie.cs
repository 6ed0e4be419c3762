/*
 * Plays the named movie full screen on black, with full controls, whenever the play button
 * registers a click.
 */
using UnityEngine;
using System;
using Paladin.Util;

[Serializable]
public class PlayMovie : MonoBehaviour {
	public GUITexture playButton;
	
	public string movie_name = "VIDEO0003.mp4";
	
	// Update is called once per frame
	void Update () {
		if(Utility.onButtonClicked_check(playButton)){
			iPhoneUtils.PlayMovie(movie_name,Color.black,iPhoneMovieControlMode.Full);
		}
	}
}
