// Stand-in for China Telecom's billing SDK bridge (CTBillingAndroid). Each call is logged; a device without the
// China Telecom service answers each billing with "itemID|0" (not paid) through UnitySendMessage to
// CTBillingAndroidManager.onBillingResult.
using com.unity3d.player;
using UnityEngine;

public class CTBillingAndroid
{
	/// <summary>The bridge the manager calls; a test may put another in its place.</summary>
	public static CTBillingAndroid Instance = new CTBillingAndroid();

	public virtual void DoBilling(string itemID)
	{
		Debug.Log("[CTBillingAndroid] DoBilling(" + itemID + ")");
		UnityPlayer.UnitySendMessage("CTBillingAndroidManager", "onBillingResult", itemID + "|0");
	}
}
