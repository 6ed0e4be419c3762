// Stand-in for China Unicom's billing SDK bridge (CUBillingAndroid). Each call is logged; a device without the
// China Unicom service answers the SDK's initialisation with "init|0" (billing not supported) and each billing
// with "itemID|0" (not paid), through UnitySendMessage to CUBillingAndroidManager.
using com.unity3d.player;
using UnityEngine;

public class CUBillingAndroid
{
	/// <summary>The bridge the manager calls; a test may put another in its place.</summary>
	public static CUBillingAndroid Instance = new CUBillingAndroid();

	protected static void Log(string call) { Debug.Log("[CUBillingAndroid] " + call); }

	public virtual void InitializeApp(string appID, string cpCode, string cpID, string company, string tel, string game)
	{
		Log("InitializeApp(" + string.Join(", ", appID, cpCode, cpID, company, tel, game) + ")");
		UnityPlayer.UnitySendMessage("CUBillingAndroidManager", "onInitResult", "init|0");
	}

	public virtual void DoBilling(string itemID, string itemName, string itemCost)
	{
		Log("DoBilling(" + itemID + ", " + itemName + ", " + itemCost + ")");
		UnityPlayer.UnitySendMessage("CUBillingAndroidManager", "onBillingResult", itemID + "|0");
	}
}
