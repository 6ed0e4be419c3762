/*
 * Pulses a GUITexture's colour between a dark and a light colour, switching direction once the red
 * channel passes a bound. The real time between frames drives each ease step, so Time.timeScale
 * has no effect on it.
 */
using UnityEngine;
using System;
using Paladin.Util;

[Serializable]
public class ColorAutoChange : MonoBehaviour {
	public Color _currentColor = Color.gray;
	public Color _downColor = new Color(0.1f, 0.1f, 0.1f);
	public Color _upColor = new Color(0.9f, 0.9f, 0.9f);
	
	public float _downBound = 0.25f;
	public float _upBound = 0.75f;
	
	public float _timeRate = 2.5f;
	
	private GUITexture targetTexture;
	
	private bool fadingDown=true;	
	
	private float realTime;
	
	void Awake(){
		targetTexture = (GUITexture)GetComponent("GUITexture");
		if(Debug.isDebugBuild)Debug.Log(targetTexture);
	}
	
	// Use this for initialization
	void Start () {
		realTime=Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		realTime = Time.realtimeSinceStartup - realTime;
		if(fadingDown){
			// Each step moves a fraction of the remaining distance, so the colour never quite
			// reaches the target and the bound must lie short of it.
			_currentColor = Color.Lerp(_currentColor,_downColor,realTime*_timeRate);		
			if(_currentColor.r<_downBound){
				fadingDown = false;
			}
			
		}else{
			_currentColor = Color.Lerp(_currentColor,_upColor,realTime*_timeRate);		
			if(_currentColor.r>_upBound){
				fadingDown = true;
			}
		}
		
		targetTexture.guiTexture.color = _currentColor;
		realTime=Time.realtimeSinceStartup;
	}
}
