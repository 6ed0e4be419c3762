/*
 * Declares Inspector settings for banner type, orientation and position, then removes its own game
 * object as soon as it wakes.
 */
using UnityEngine;




public class MyUMAdManager : MonoBehaviour 
{
	public UMAdBannerType iPhoneType = UMAdBannerType.Phone_320x52;
	public UMAdBannerType iPadType = UMAdBannerType.iPad_480x75;

	public DeviceOrientation Orientation = DeviceOrientation.LandscapeRight;
	
	public UMAdBannerPosKind BannerPosXKind = UMAdBannerPosKind.CENTER;
	
	public UMAdBannerPosKind BannerPosYKind = UMAdBannerPosKind.CENTER;	
	
	public float BannerPosX;
	
	public float BannerPosY;	
   public bool isFixed;

	public bool isShow = true;
   
    private bool isSmallDevice = false;
    private bool isDeviceHighQuality = false;

    /// <summary>
    /// Because it is static, its value is shared by every instance and outlives this destroyed
    /// object.
    /// </summary>
    public static bool isShowAD = false;
    private float ScreenWidth;
    private float ScreenHeight;

    private string publisherId = "YOUR_PUBLISHER_ID";
    private string soltId = "YOUR_SLOT_ID";
    
    private DeviceOrientation nowOrientation;
    private float checkFirstTime = 1.0f;
    private float checkOrientationTime = 1.0f;
    private float checkOrientationTimeCnt = 0.0f;
    private bool isRotateBanner = false;
    private bool isOpenAD = false;

    void Awake()
    {
		// Destroying the whole object also removes every other component attached to it.
		Destroy( gameObject );
    }

}
