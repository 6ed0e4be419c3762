// Stand-in for China Mobile's game billing SDK bridge (CmBillingAndroid). Each call is logged; a device without
// the China Mobile service activates nothing and answers each billing with "itemID|0" (not paid) through
// UnitySendMessage to the object and method the caller names.
using com.unity3d.player;
using UnityEngine;

public class CmBillingAndroid
{
	/// <summary>The bridge the managers call; a test may put another in its place.</summary>
	public static CmBillingAndroid Instance = new CmBillingAndroid();

	protected static void Log(string call) { Debug.Log("[CmBillingAndroid] " + call); }

	public virtual void InitializeApp() { Log("InitializeApp()"); }

	public virtual bool IsMusicEnabled()
	{
		Log("IsMusicEnabled() = true");
		return true;
	}

	/// <summary>Whether the item was bought and activated before: nothing is, here.</summary>
	public virtual bool GetActivateFlag(string billingIndex)
	{
		Log("GetActivateFlag(" + billingIndex + ") = false");
		return false;
	}

	public virtual void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string objectName, string method)
	{
		Log("DoBilling(" + useSms + ", " + isRepeated + ", " + billingIndex + ", \"" + cpParam + "\", " + objectName + ", " + method + ")");
		UnityPlayer.UnitySendMessage(objectName, method, billingIndex + "|0");
	}
}
