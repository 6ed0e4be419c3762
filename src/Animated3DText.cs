/*
 * Floats a text mesh from an anchor point along a fixed offset over aniTime seconds, optionally
 * fading it, then destroys the object. Awake tints this renderer's own material copy, Start fixes
 * the start and end points, and Update lerps between them on elapsed time.
 */
using UnityEngine;
using System;
using Paladin.Util;

[Serializable]
public class Animated3DText : MonoBehaviour {
	public Color FontColor = Color.white;
	public Transform targetTransform;
	public Vector3 posShift = Vector3.zero;
	public float aniTime = 2.0f;
	public Vector3 aniOffset = new Vector3(0,0.25f,0);
	public bool FadeOut = true;
	
	private Transform thisTransform;
	private float passTime;
	
	private Vector3 startPosition;
	private Vector3 endPosition ;
	private Material material;
	
	void Awake () {
		material = renderer.material;
		material.color = FontColor;
	}
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		
		thisTransform.position = (targetTransform? targetTransform.position : thisTransform.position) + posShift ;
		startPosition = thisTransform.position;
		endPosition = thisTransform.position + aniOffset;
	}
	
	// Update is called once per frame
	void Update () {
		passTime += Time.deltaTime;
		
		if(passTime < aniTime){
			thisTransform.position = Vector3.Lerp(startPosition,endPosition,passTime/aniTime);
			
			if(FadeOut){
				Color _color = material.color;
				// Alpha runs from 3 down to 0, for example 1.5 at the halfway point, so it falls
				// below 1 only after two thirds of aniTime.
				_color.a = Mathf.Lerp(3f,0,passTime/aniTime);
				material.color = _color;
			}
		}else{
			Destroy(thisTransform.gameObject);
		}		

	}
}
