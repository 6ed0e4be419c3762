/*
 * Wraps a Java ad view created through Unity's Android bridge. The constructor picks a client and
 * slot ID by channel and builds the Java object with the current activity, and the later methods
 * forward calls to it. The static isShowAds flag is shared by every instance: when it is false,
 * construction creates no Java object and setupAds, destroyAds and destroyOldAds return early.
 */
using System;
using UnityEngine;

public class UmengViewer {
	/// <summary>
	/// These values equal Android's Gravity constants and are meant as the align argument of
	/// setupAds.
	/// </summary>
	public const int BOTTOM = 80;
	public const int CENTER = 17;
	public const int CENTER_HORIZONTAL = 1;
	public const int CENTER_VERTICAL = 16;
	public const int LEFT = 3;
	public const int RIGHT = 5;
	public const int TOP = 48;

	public const string KEYWORDS = "Android App Game Action Arcade CS Counter Strike Gun 3D FPS Shooter Shooting Sniper Weapons Free";

	private const string MY_CLIENT_ID_ADCN	= "YOUR_ADCN_CLIENT_ID";
	private const string MY_SLOT_ID_ADCN	= "YOUR_ADCN_SLOT_ID";
	private const string MY_CLIENT_ID_UMENG	= "YOUR_UMENG_CLIENT_ID";
	private const string MY_SLOT_ID_UMENG	= "YOUR_UMENG_SLOT_ID";
    private AndroidJavaObject obj_UmengViewer;
	private string MY_CLIENT_ID = MY_CLIENT_ID_UMENG;
	private string MY_SLOT_ID 	= MY_SLOT_ID_UMENG;

	public static bool isShowAds = true;
    public UmengViewer(int opchannel, int local, bool showDebug)
    {
		if(!isShowAds)
			return;
		
		// Channel 0 selects the ADCN IDs and channel 8 the Umeng IDs; any other channel keeps the
		// field initializers, which are also the Umeng IDs.
		switch (opchannel)
		{
		case 0:
			MY_CLIENT_ID 	= MY_CLIENT_ID_ADCN;
			MY_SLOT_ID 		= MY_SLOT_ID_ADCN;
			break;
		case 8:
			MY_CLIENT_ID 	= MY_CLIENT_ID_UMENG;
			MY_SLOT_ID 		= MY_SLOT_ID_UMENG;
			break;
		}
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (UnityEngine.Debug.isDebugBuild)
            UnityEngine.Debug.Log("obj_Activity = " + obj_Activity);

        AndroidJavaClass cls_UmengViewer = new AndroidJavaClass("com.paladin.Umeng.UmengViewer");
        if (UnityEngine.Debug.isDebugBuild)
            UnityEngine.Debug.Log("setupAds cls_UmengViewer = " + cls_UmengViewer);

        obj_UmengViewer = new AndroidJavaObject("com.paladin.Umeng.UmengViewer",
            obj_Activity, MY_CLIENT_ID, MY_SLOT_ID, showDebug);
        // Only the temporary class and activity references are released here; obj_UmengViewer
        // stays alive for the later calls.
        cls_UnityPlayer.Dispose(); obj_Activity.Dispose(); cls_UmengViewer.Dispose();
        if (UnityEngine.Debug.isDebugBuild)
            UnityEngine.Debug.Log("setupAds object = " + obj_UmengViewer);
    }

	/// <summary> 
	/// Show show exchange screen 
	/// </summary> 
	public void showExchange()
	{
		showExchange(UnityEngine.Debug.isDebugBuild);
	}

	/// <summary> 
	/// Show show exchange screen 
	/// </summary> 
	public void showExchange(bool showDebug)
	{
		if(obj_UmengViewer != null)
			obj_UmengViewer.Call("showExchange",  showDebug);
	}

	/// <summary> 
	/// Causes UmengViewer object (in Java) to manage and display Umeng ad.
	/// <para>Valid parameters for align is one of: CENTER, LEFT, RIGHT, TOP, BOTTOM. 
	/// </para>
	/// </summary> 
	public void setupAds(bool adViewEnabled, int align) 
	{
		setupAds(adViewEnabled, align, KEYWORDS, UnityEngine.Debug.isDebugBuild);
	}

	/// <summary> 
	/// Causes UmengViewer object (in Java) to manage and display Umeng ad.
	/// <para>Valid parameters for align is one of: CENTER, LEFT, RIGHT, TOP, BOTTOM. 
	/// </para>
	/// </summary> 
	public void setupAds(bool adViewEnabled, int align, bool showDebug)
	{
		setupAds(adViewEnabled, align, KEYWORDS, showDebug);
	}
	
	public void setupAds(bool adViewEnabled, int align, string keywords, bool showDebug)
	{
		if(!isShowAds)
			return;
		// The Java method receives the enabled flag as the int 1 or 0, not as a bool.
		int enable = adViewEnabled ? 1 : 0;

        obj_UmengViewer.Call("setupAds", enable, align, keywords, showDebug);
	}
	
	public void destroyAds(bool showDebug)
	{
		if(!isShowAds)
			return;
        obj_UmengViewer.Call("destroyAds", showDebug);
	}

	
	public void destroyOldAds(bool showDebug)
	{
		if(!isShowAds)
			return;
        obj_UmengViewer.Call("destroyOldAds", showDebug);
	}
    
    public void disableAds(bool showDebug)
    {
        // Clearing the static flag makes later constructors and the setup and destroy calls of
        // every instance return early; the ads of this instance are still destroyed if its Java
        // object exists.
        isShowAds = false;
        if(obj_UmengViewer != null)
            obj_UmengViewer.Call("destroyAds", showDebug);
    }

}
