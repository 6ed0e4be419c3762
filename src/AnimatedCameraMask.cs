/*
 * Shakes the camera object and flashes an overlay mask on demand, and separately toggles a black
 * overlay. The state is static, so callers use animate or SetBlackMask without a reference. Awake
 * must run first to record the transform, its rest position and the mask renderers; with several
 * instances, the last Awake overwrites them. Update plays the effect while isAnimate is set.
 */
using UnityEngine;
using System;
using Paladin.Util;

[Serializable]
public class AnimatedCameraMask : MonoBehaviour {
	public Transform customMask;
	public Transform customBlackMask;
	
	public bool isHorizontal = true;//true:上下 , false:左右
	
	[NonSerialized]
	public static Renderer maskRenderer;
	[NonSerialized]
	private static Transform thisTransform;
	
	[NonSerialized]
	private static bool isAnimate = false;
	
	[NonSerialized]
	public static float aniVibraTime = 0.1f;
	
	[NonSerialized]
	public static float aniMaskTime = 0.5f;
	
	[NonSerialized]
	public static float aniOffset = 0.1f;
	
	[NonSerialized]
	private static float passTime = 0 ;
	
	[NonSerialized]
	private static Vector3 oriPosition;
	
	[NonSerialized]
	private static Vector3 endPosition ;
	
	/////////////////////
	
	[NonSerialized]
	public static Renderer maskBlackRenderer;
	
	void Awake () {
		thisTransform = transform;
		oriPosition = thisTransform.position;
		
		if(customMask){
			// Each mask is stretched in x to the screen aspect, using the y scale (or z when not
			// horizontal) as its height: a height of 2 on a 960x640 screen gives x = 3.
			float _scale = (isHorizontal)? customMask.localScale.y : customMask.localScale.z ;
			float scaleX = _scale * Screen.width / Screen.height;
			
			Vector3 _localScale = customMask.localScale;
			_localScale.x = scaleX;
			customMask.localScale = _localScale;
			
			maskRenderer = customMask.renderer;
			maskRenderer.enabled = false;
		}
		
		if(customBlackMask != null){
			float _scale = (isHorizontal)? customBlackMask.localScale.y : customBlackMask.localScale.z ;
			float scaleX = _scale * Screen.width / Screen.height;
			
			Vector3 _localScale = customBlackMask.localScale;
			_localScale.x = scaleX;
			customBlackMask.localScale = _localScale;
			
			maskBlackRenderer = customBlackMask.renderer;
			maskBlackRenderer.enabled = false;
		}
		
	}
	
	public static void SetBlackMask(bool open,float alpha){
		if(maskBlackRenderer != null){
			maskBlackRenderer.enabled = open;
			
			// An alpha of -1 leaves the colour untouched; the one-argument overload passes it.
			if(alpha!=-1){
				Color _color = maskBlackRenderer.renderer.material.color;
				_color.a = alpha;
				maskBlackRenderer.renderer.material.color = _color;
			}
		}
	}
	
	public static void SetBlackMask(bool open){
		SetBlackMask(open,-1);
	}
	
	public static void animate(){
		animate(aniVibraTime,aniMaskTime);
	}
	
	public static void animate(float _aniVibraTime,float _aniMaskTime){
		aniVibraTime = _aniVibraTime;
		aniMaskTime = _aniMaskTime;
		
		////	
		passTime = 0;
		if(maskRenderer)maskRenderer.enabled = true;
		
		// The shake starts at a random point within aniOffset of the rest position, 0.1 units by
		// default, and eases back to it.
		Vector2 _v2 = UnityEngine.Random.insideUnitCircle * aniOffset;
		endPosition = oriPosition + new Vector3(_v2.x,_v2.y,0);
		isAnimate = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isAnimate){
			passTime += Time.deltaTime;
			
			// The effect lasts for the longer of the two times. With 0.1 and 0.5, the shake stops
			// after 0.1 s but the mask stays until 0.5 s.
			if( passTime<aniVibraTime || passTime<aniMaskTime ){
				
				if(passTime<aniVibraTime)thisTransform.position = Vector3.Lerp(endPosition,oriPosition,passTime/aniVibraTime);
				// Hides the mask early when aniMaskTime is shorter than aniVibraTime.
				if(passTime>aniMaskTime && maskRenderer)maskRenderer.enabled = false;
				
			}else{
				isAnimate = false;
				if(maskRenderer)maskRenderer.enabled = false;	
				// The position is snapped back here because the lerp never reaches t = 1.
				thisTransform.position = oriPosition;
			}
		}
	}
}
