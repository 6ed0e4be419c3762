/*
 * Gives this renderer's material copy a mid-grey, half-alpha _Color when it uses the
 * Self-Illumin/Diffuse shader, then removes this component.
 */
using UnityEngine;
using System;

[Serializable]
public class SelfIlluminLV : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		Material material = renderer.material;
		
		if(material.shader.name == "Self-Illumin/Diffuse"){
			material.SetColor("_Color",new Color(0.5f,0.5f,0.5f,0.5f));
		}else if(Debug.isDebugBuild){
			Debug.LogError(" *Shader : "+material.shader.name);
		}
		
		Destroy(this);
	}
}
