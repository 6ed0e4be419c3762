/*
 * Forwards an Android offer-wall points service to game code. YijifenViewer calls into
 * a Java singleton, and YijifenAndroidManager turns string callbacks into static events that
 * YijifenAndroidEventListener logs.
 */
using UnityEngine;

public class YijifenViewer
{
	public const int BOTTOM = 80;

	public const int CENTER = 17;

	public const int CENTER_HORIZONTAL = 1;

	public const int CENTER_VERTICAL = 16;

	public const int LEFT = 3;

	public const int RIGHT = 5;

	public const int TOP = 48;

	public const string KEYWORDS = "Android App Game Action Arcade CS Counter Strike Gun 3D FPS Shooter Shooting Sniper Weapons Free";

	private const string MY_APP_ID_SJ91 = "YOUR_APP_ID";

	private const string MY_APP_KEY_SJ91 = "YOUR_APP_KEY";

	/// <summary>
	/// When this is false at construction, no Java object is fetched, and the null-checked calls
	/// below do nothing.
	/// </summary>
	public static bool isShowAds = true;

	/// <summary>
	/// Static, so all YijifenViewer instances share one Java object, set by the most recent
	/// constructor.
	/// </summary>
	private static AndroidJavaObject obj_YijifenViewer;

	private bool isInit;

	private string MY_APP_ID = "YOUR_APP_ID";

	private string MY_APP_KEY = "YOUR_APP_KEY";

	public YijifenViewer()
	{
		if (!YijifenViewer.isShowAds)
		{
			return;
		}
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.paladin.Yijifen.YijifenViewer"))
		{
			YijifenViewer.obj_YijifenViewer = androidJavaClass.CallStatic<AndroidJavaObject>("instance", new object[0]);
		}
	}

	/// <summary>
	/// Runs once per instance, guarded by isInit, and does nothing without the Java object. Both
	/// channel branches pick the same id and key.
	/// </summary>
	public void init(int opchannel, int local, bool showDebug)
	{
		if (!this.isInit && YijifenViewer.obj_YijifenViewer != null)
		{
			switch (opchannel)
			{
			case 10:
				this.MY_APP_ID = MY_APP_ID_SJ91;
				this.MY_APP_KEY = MY_APP_KEY_SJ91;
				break;
			default:
				this.MY_APP_ID = MY_APP_ID_SJ91;
				this.MY_APP_KEY = MY_APP_KEY_SJ91;
				break;
			}
			YijifenViewer.obj_YijifenViewer.Call("init", new object[]
			{
				this.MY_APP_ID,
				this.MY_APP_KEY,
				showDebug
			});
			this.isInit = true;
		}
	}

	public void showOfferWall()
	{
		this.showOfferWall(Debug.isDebugBuild);
	}

	public void showOfferWall(bool showDebug)
	{
		if (YijifenViewer.obj_YijifenViewer != null)
		{
			YijifenViewer.obj_YijifenViewer.Call("showOfferWall", new object[]
			{
				showDebug
			});
		}
	}

	/// <summary>
	/// Static methods need no instance, but they do nothing until some constructor has fetched the
	/// Java object.
	/// </summary>
	public static void getBalance(bool showDebug)
	{
		if (YijifenViewer.obj_YijifenViewer != null)
		{
			YijifenViewer.obj_YijifenViewer.Call("getBalance", new object[]
			{
				showDebug
			});
		}
	}

	public static void consume(int point, bool showDebug)
	{
		if (YijifenViewer.obj_YijifenViewer != null)
		{
			YijifenViewer.obj_YijifenViewer.Call("consume", new object[]
			{
				point,
				showDebug
			});
		}
	}

	public void destroy()
	{
		if (YijifenViewer.obj_YijifenViewer != null)
		{
			YijifenViewer.obj_YijifenViewer.Call("destroy", new object[0]);
		}
	}
}
