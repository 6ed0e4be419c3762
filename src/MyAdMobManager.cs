/*
 * Declares the list of banner sizes and a component holding banner settings such as orientation,
 * banner types, position and publisher IDs. On wake, the component destroys its own GameObject.
 */
using UnityEngine;

public enum AdMobBannerType
{
	BANNER_320x50,
	IAB_BANNER_468x60,
	IAB_LEADERBOARD_728x80,
	IAB_MRECT_300x250,
	IAB_WIDE_SKYSCRAPER_160x600,
	IAB_SKYSCRAPER_120x600,
	BANNER_300x50,
	BANNER_300x25,
	SMART_BANNER,
	BANNER_HALF_BANNER_234x60,
	iPhone_320x50,
	iPad_468x60
}

public class MyAdMobManager : MonoBehaviour {
	public static bool isShowAD = false;
	public DeviceOrientation Orientation = DeviceOrientation.LandscapeRight;
	public AdMobBannerType iPhoneType;
	/// <summary>
	/// iPadType defaults to iPad_468x60. iPhoneType has no initializer, so it starts at
	/// BANNER_320x50, the enum's first value.
	/// </summary>
	public AdMobBannerType iPadType = AdMobBannerType.iPad_468x60; // Default value
	
	public float BannerPosX = 0f;
	public float BannerPosY = 0f;
	
	public AdMobBannerPosKind BannerPosXKind = AdMobBannerPosKind.CENTER;
	public AdMobBannerPosKind BannerPosYKind = AdMobBannerPosKind.CENTER;
	public bool isFixed = false;
	
	public bool isShow = true;
	
	private bool isSmallDevice = false;
	private bool isDeviceHighQuality = false;
	
	private float ScreenWidth;
	private float ScreenHeight;
	
	private DeviceOrientation nowOrientation;
	
	private string publisherId = "YOUR_ADMOB_PUBLISHER_ID";
	private string publisherIdIpad = "YOUR_ADMOB_PUBLISHER_ID_IPAD";
	
	private float checkFirstTime = 1.0f;
	
	void Awake()
    {
        // Removes the whole GameObject, not just this component.
        DestroyObject(gameObject);
    }
}
