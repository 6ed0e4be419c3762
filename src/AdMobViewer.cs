/*
 * Wraps a Java AdMobViewer instance through Unity's Android JNI bridge. The constructor picks a
 * banner unit ID from either the channel code or the locale index. It then fetches the current
 * activity from UnityPlayer and creates the Java object with that activity. The setup and destroy
 * methods forward to that object by Java method name. The static isShowAds flag is shared by every
 * instance. While it is false, all methods except disableAds return without touching Java, and
 * disableAds is the method that clears it.
 */
using UnityEngine;

public class AdMobViewer
{
		/// <summary>
		/// Alignment flags that combine bitwise, for example CENTER (17) is CENTER_HORIZONTAL (1) |
		/// CENTER_VERTICAL (16).
		/// </summary>
		public const int TOP = 48;
		public const int BOTTOM = 80;
		public const int LEFT = 3;
		public const int RIGHT = 5;
		public const int CENTER_HORIZONTAL = 1;
		public const int CENTER_VERTICAL = 16;
		public const int CENTER = 17;
	
		public static bool isShowAds = true;
	
		public const string KEYWORDS = "Android App Game Action Arcade CS Counter Strike Gun 3D FPS Shooter Shooting Sniper Weapons Free";
		
		private const string MY_BANNER_UNIT_ID_Paladin_EN = "YOUR_ADMOB_UNIT_ID_EN";
		private const string MY_BANNER_UNIT_ID_Paladin_CN = "YOUR_ADMOB_UNIT_ID_CN";
		private const string MY_BANNER_UNIT_ID_Paladin_JP = "YOUR_ADMOB_UNIT_ID_JP";
		private const string MY_BANNER_UNIT_ID_Paladin_TW = "YOUR_ADMOB_UNIT_ID_TW";

		private const string MY_BANNER_UNIT_ID_PRITADEX = "YOUR_ADMOB_UNIT_ID_CHANNEL_C";

		private const string MY_BANNER_UNIT_ID_BRIVERIA = "YOUR_ADMOB_UNIT_ID_CHANNEL_A";
		private const string MY_BANNER_UNIT_ID_BRARIBEX  = "YOUR_ADMOB_UNIT_ID_CHANNEL_B";
		
		/// <summary>
		/// Stays null when the constructor returns early because isShowAds was false, which is why
		/// disableAds checks for null.
		/// </summary>
		private AndroidJavaObject obj_AdMobViewer = null;
		private string MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_Paladin_EN;
	
		// the constructor
		public AdMobViewer(int opchannel, int local, bool showDebug)
		{
				if (isShowAds == false)
						return;

				// Channel codes 100 to 102 pick a channel unit ID directly. Any other code falls
				// through to the locale index, where 0 to 3 select EN, JP, CN or TW. Any other
				// locale keeps the EN default from the field initializer, so opchannel 7 with
				// local 2 gives the CN ID.
				switch (opchannel)
				{
					case 100:
							MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_BRIVERIA;
							break;
					case 101:
							MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_BRARIBEX;
							break;
					case 102:
							MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_PRITADEX;
							break;
					default:
							switch(local)
							{
									case 0:
											MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_Paladin_EN;
											break;
									case 1:
											MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_Paladin_JP;
											break;
									case 2:
											MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_Paladin_CN;
											break;
									case 3:
											MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_Paladin_TW;
											break;
							}
							break;
				}

				AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

				if (Debug.isDebugBuild)
						Debug.Log ("obj_Activity = " + obj_Activity);

				AndroidJavaClass cls_AdMobViewer = new AndroidJavaClass("com.paladin.Admob.AdMobViewer");

				if (Debug.isDebugBuild)
						Debug.Log ("setupAds cls_AdMobViewer = " + cls_AdMobViewer);
		
				// The Java constructor receives the activity, the chosen unit ID and the debug
				// flag. The helper references are disposed right after to release their JNI
				// references, while obj_AdMobViewer is kept for the forwarding calls.
				obj_AdMobViewer = new AndroidJavaObject("com.paladin.Admob.AdMobViewer", obj_Activity, MY_BANNER_UNIT_ID, showDebug);
				cls_UnityPlayer.Dispose(); obj_Activity.Dispose(); cls_AdMobViewer.Dispose();
				
				if (Debug.isDebugBuild)
						Debug.Log ("setupAds object = " + obj_AdMobViewer);
		}
	
		/// <summary>
		/// Uses the default KEYWORDS and turns on logging only in debug builds.
		/// </summary>
		public void setupAds (bool adViewEnabled, int align)
		{
			setupAds (adViewEnabled, align, KEYWORDS, Debug.isDebugBuild);
		}
	
		// allows showing debug messages
		public void setupAds (bool adViewEnabled, int align, bool showDebug)
		{
			setupAds (adViewEnabled, align, KEYWORDS, showDebug);
		}
	
		// allows showing debug messages and custom keywords
		public void setupAds (bool adViewEnabled, int align, string keywords, bool showDebug)
		{
				if (isShowAds == false)
						return;

				// The Java method is called with an int flag, so the bool is mapped to 1 or 0
				// first.
				int val = adViewEnabled ? 1 : 0;
				obj_AdMobViewer.Call ("setupAds", val, align, keywords, showDebug);
		}
	
		public void destroyAds (bool showDebug)
		{
				if (isShowAds == false)
						return;

				obj_AdMobViewer.Call ("destroyAds", showDebug);
		}
	
		public void destroyOldAds (bool showDebug)
		{
				if (isShowAds == false)
						return;

				obj_AdMobViewer.Call ("destroyOldAds", showDebug);
		}

		public void disableAds (bool showDebug)
		{
				// The flag is cleared before the Java call, so later calls on every instance, and
				// any later constructor, skip their Java work. The null check covers a viewer
				// whose constructor returned early.
				isShowAds = false;
				if (obj_AdMobViewer != null)
						obj_AdMobViewer.Call ("destroyAds", showDebug);
		}
}
