// Stand-in for the union (carrier-independent) billing SDK bridge with the Baidu DK platform (UnionBillingAndroid).
// Each call is logged; a device without the service answers the initialisation with "init|0" (billing not
// supported), each billing with "itemID|0" (not paid) and the DK platform's initialisation with "init|0",
// through UnitySendMessage to UnionBillingAndroidManager.
using com.unity3d.player;
using UnityEngine;

public class UnionBillingAndroid
{
	/// <summary>The bridge the manager calls; a test may put another in its place.</summary>
	public static UnionBillingAndroid Instance = new UnionBillingAndroid();

	/// <summary>Set by the manager once the DK platform has answered its initialisation.</summary>
	public bool isDKPlatformInit;

	bool music = true;

	protected static void Log(string call) { Debug.Log("[UnionBillingAndroid] " + call); }

	public virtual bool IsMusicEnabled()
	{
		Log("IsMusicEnabled() = " + music);
		return music;
	}

	public virtual void saveMusic(bool flag)
	{
		Log("saveMusic(" + flag + ")");
		music = flag;
	}

	public virtual void InitializeApp()
	{
		Log("InitializeApp()");
		UnityPlayer.UnitySendMessage("UnionBillingAndroidManager", "onInitResult", "init|0");
	}

	public virtual void DoBilling(string itemID)
	{
		Log("DoBilling(" + itemID + ")");
		UnityPlayer.UnitySendMessage("UnionBillingAndroidManager", "onBillingResult", itemID + "|0");
	}

	public virtual void DKPlatformInitSDK()
	{
		Log("DKPlatformInitSDK()");
		UnityPlayer.UnitySendMessage("UnionBillingAndroidManager", "onDKPlatformInitResult", "init|0");
	}

	public virtual void DKPlatformPauseBStatistic() { Log("DKPlatformPauseBStatistic()"); }

	public virtual void DKPlatformResumeStatistic() { Log("DKPlatformResumeStatistic()"); }

	public virtual void DKPlatformGamePause() { Log("DKPlatformGamePause()"); }
}
