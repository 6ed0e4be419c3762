using UnityEngine;
using System;

[Serializable]
public class AnimationSpeed : MonoBehaviour {
	public Animation animationTarget;
	public float speed = 1f;
	// Use this for initialization
	void Start () {
		// Only the default clip gets the speed; clip must be set.
		animationTarget[animationTarget.clip.name].speed = speed;
	}
	
	// Update is called once per frame
	void Update () {}
}
