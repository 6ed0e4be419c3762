/*
 * Each frame, copies a target's position onto this object, plus either its full rotation or only
 * its forward direction; targetRotation takes precedence over faceForward.
 */
using UnityEngine;
using System;

[Serializable]
public class FollowTransform : MonoBehaviour {
	public Transform targetTransform;
	public bool faceForward;
	public bool targetRotation;
	
	private Transform thisTransform;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.position = targetTransform.position;
		
		if(targetRotation){
			thisTransform.rotation = targetTransform.rotation;
		}else if(faceForward){
			thisTransform.forward = targetTransform.forward;
		}
	}
}
