/*
 * Shows a loading panel that fades in before a scene load and hides it when the new scene arrives.
 * The coroutine refuses to start while the shared isFadeLoadingLevel flag is set. It shows the
 * panel with a tip and waits fadeLength seconds while Update raises the alpha, then records the
 * current scene name and loads the target. The flag is cleared only in OnLevelWasLoaded.
 */
using UnityEngine;
using Paladin.Util;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class LevelLoadFade : MonoBehaviour {
	public GameObject uiPanel;
	public GUITexture ui_BG;
	public GUITexture ui_Loading;
	public GUIText uiLabel_Tip;
	public GUITexture uiSprite_Tip;
	public int chars_per_Line = 36;
	
	private bool isFading = false;
	
	private bool isFadeIn = false;
	
	private bool isFadeOut	= false;
	
	private float fadeTime = 0.0f;
	
	private float fadeLength = 0.0f; // in seconds
	
	private bool isCropOffset_Fix = false;
	
	void Awake () {
	}
	
	void Start () {
		if(!isCropOffset_Fix){
			isCropOffset_Fix = true;
		
			AdjustGUIOnScreenScript script = ui_BG.GetComponent(typeof(AdjustGUIOnScreenScript)) as AdjustGUIOnScreenScript;
		}
	}
	
	public void setTip(){
		// en_US builds show wrapped tip text; every other locale shows a tip image instead, and
		// setAlpha fades the same one.
		if(ConstInstance.buildLocal == Local.en_US)
        {
			uiLabel_Tip.enabled = true;
			uiSprite_Tip.enabled = false;
			uiLabel_Tip.text = Utility.lineWrap(ConstInstance.getLoadingTip(),chars_per_Line,true);
		}else{
			uiLabel_Tip.enabled = false;
			uiSprite_Tip.enabled = true;
			uiSprite_Tip.texture = ConstInstance.getLoadingTipTexture();
        }	
	}
	
	void Update(){
        if (isFadeIn)
        {
            fadeTime += Time.deltaTime;

			if (fadeTime < fadeLength)
            {
                // InverseLerp(0, 1, x) only clamps x to 0..1, so alpha rises linearly: 0.25 s into
                // a 1 s fade gives 0.25.
                setAlpha(Mathf.InverseLerp( 0f , 1f , fadeTime / fadeLength ) );
            }
            else
			{
                setAlpha(1);
				isFadeIn = false;
			}
		}
		
		if (isFadeOut){
			fadeTime += Time.deltaTime;
			
			if (fadeTime < fadeLength){
				// InverseLerp(1, 0, x) yields 1 - x clamped, so alpha falls linearly.
				setAlpha(Mathf.InverseLerp( 1f , 0f , fadeTime / fadeLength ) );
			}else{	
				setAlpha(0);
				isFadeOut = false;
			}
		}
	}
	
	void OnLevelWasLoaded(int level){
		// isFading is set only just before loading and cleared here, so scene loads started
		// elsewhere leave the panel as it is.
		if (!isFading)return;
		isFading = false;
		
        if (Debug.isDebugBuild) Debug.LogWarning(this.GetInstanceID() + " -> FadeAndLoadLevel DoFadeOut");
		
		// The panel is switched off at once rather than faded, and releasing the shared flag lets
		// the next load start.
		uiPanel.SetActive(false);	
		ConstInstance.isFadeLoadingLevel = false;
		if(Debug.isDebugBuild)Debug.LogWarning(this.name+"-> FadeAndLoadLevel SetActive done");
	}
	
	/// <summary>
	/// Runs the coroutine with checkName true, so the scene name passes through GetSceneVersion.
	/// </summary>
	public void FadeAndLoadLevel(string level, float fadeLength){
		StartCoroutine(FadeAndLoadLevel(level, fadeLength,true));
	}
	
	public IEnumerator FadeAndLoadLevel(string level, float _fadeLength,bool checkName){
		if(Debug.isDebugBuild)Debug.LogWarning("FadeAndLoadLevel Start");
		
		// Only one fade-and-load runs at a time; a second call returns before touching the panel
		// or fadeLength.
		if(ConstInstance.isFadeLoadingLevel){
			if(Debug.isDebugBuild)Debug.LogWarning("Another FadeAndLoadLevel processed!!! ");
			yield break;
		}
		
		fadeLength = _fadeLength;
		
		ConstInstance.isFadeLoadingLevel = true;
		
		if(Debug.isDebugBuild)Debug.LogWarning("FadeAndLoadLevel DoFadeIn");
		setTip();
		uiPanel.SetActive(true);	
		
		isFadeIn = true;
		fadeTime = 0.0f;
		// Alpha starts at 0 so the panel first appears transparent, then Update raises it during
		// the wait.
		setAlpha(0);				
		
		// The fade length doubles as the wait before loading, so the panel reaches full alpha at
		// about the moment the load begins.
		yield return new WaitForSeconds(fadeLength);

		ConstInstance.beforeSceneName = Application.loadedLevelName;
		isFading = true;
		Application.LoadLevel(checkName?GetSceneVersion(level):level);
	}
	
	public void setAlpha(float value){
		Color _bgColor = ui_BG.color;
		_bgColor.a = value;
		ui_BG.color = _bgColor;
		
		Color _loadingColor = ui_Loading.color;
		_loadingColor.a = value;
		ui_Loading.color = _loadingColor;

		if(ConstInstance.buildLocal == Local.en_US){
			Color _labelColor = uiLabel_Tip.material.color;
			_labelColor.a = value;
			uiLabel_Tip.material.color = _labelColor;
		}else{
			Color _spriteColor = uiSprite_Tip.color;
			_spriteColor.a = value;
			uiSprite_Tip.color = _spriteColor;
		}
	}
	
	
	/// <summary>
	/// Returns the name unchanged in every case; the default branch only logs it in debug builds.
	/// </summary>
	public static string GetSceneVersion(string stage_name){
		string retStageName = stage_name;
		switch(stage_name){
		case "MainMenu":
			break;
		default:
			if(Debug.isDebugBuild)Debug.Log("**retStageName:"+retStageName);
			break;
		}
		return retStageName;
	}	
}
