/*
 * Keeps a shadow object flat under its target, at height 0.01 with the target's x and z. Start
 * unparents and renames it only at High effect level. Otherwise, or when no target is set, the
 * first Update destroys the shadow, as Update also does once the target is destroyed.
 */
using System;
using UnityEngine;
using Paladin.Util;

[Serializable]
public class FollowShadow : MonoBehaviour {
	public Transform targetTransform;
	
	private Transform thisTransform;
	
	// Use this for initialization
	void Start () {
        if (targetTransform == null)
        {
            if (Debug.isDebugBuild) Debug.LogError("FollowShadow Start() : need to attach the targetTransform");
        }
		else if(ConstInstance.getEffectLevel() == Effect_Level.High){
			thisTransform = transform;
			thisTransform.parent = null;
			
			thisTransform.name = targetTransform.name+"_shadow";
		}else{
			targetTransform = null;
		}
    }
	
	// Update is called once per frame
	void Update () {
		if(targetTransform == null){
			Destroy(this.gameObject);
			return;
		}
		
		thisTransform.position = new Vector3(targetTransform.position.x,0.01f,targetTransform.position.z);
	}
}
