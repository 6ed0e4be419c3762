/*
 * On Start, activates or deactivates each assigned object and its children to match
 * ConstInstance.DebugMode, skipping null entries.
 */
using UnityEngine;
using System;

[Serializable]
public class showDebugObject : MonoBehaviour {
	public GameObject[] debugObjects;
	
	// Use this for initialization
	void Start () {
		if(debugObjects.Length >0){
			for(int i=0;i<debugObjects.Length;i++){
				if(debugObjects[i])debugObjects[i].SetActiveRecursively(ConstInstance.DebugMode);
			}
		}
	}
}
