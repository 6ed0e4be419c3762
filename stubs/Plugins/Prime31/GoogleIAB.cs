// Stand-in for Prime31's Google Play in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). Each call is logged and answered as a device without Google Play billing answers: through
// the Java side's callback to the GoogleIABManager object (UnitySendMessage), billing not supported,
// inventory and purchases failed.
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.Host;

public static class GoogleIAB
{
	/// <summary>The Java side's answer: UnitySendMessage to the manager's object, which the plugin creates on first use.</summary>
	static void Send(string method, string text)
	{
		AbstractManager.initialize(typeof(GoogleIABManager));
		Engine.UnitySendMessage("GoogleIABManager", method, text);
	}

	static void Log(string call) { Debug.Log("[GoogleIAB] " + call); }

	public static void init(string publicKey)
	{
		Log("init(" + publicKey + ")");
		Send("billingNotSupported", "Billing service unavailable on device.");
	}

	public static void queryInventory(string[] skus)
	{
		Log("queryInventory(" + string.Join(",", skus ?? new string[0]) + ")");
		Send("queryInventoryFailed", "Billing service unavailable on device.");
	}

	public static void purchaseProduct(string sku)
	{
		Log("purchaseProduct(" + sku + ")");
		// IabHelper's BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE
		Send("purchaseFailed", "Billing service unavailable on device.|3");
	}

	public static void consumeProduct(string sku)
	{
		Log("consumeProduct(" + sku + ")");
		Send("consumePurchaseFailed", "Billing service unavailable on device.");
	}

	public static void unbindService() { Log("unbindService()"); }
}

/// <summary>Receives the Java side's callbacks by name and raises the static events.</summary>
public class GoogleIABManager : AbstractManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	void Awake()
	{
		gameObject.name = GetType().ToString();
		DontDestroyOnLoad(this);
	}

	public void billingNotSupported(string error) { if (billingNotSupportedEvent != null) billingNotSupportedEvent(error); }

	public void queryInventoryFailed(string error) { if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error); }

	/// <summary>"message|responseCode", as the plugin sends it.</summary>
	public void purchaseFailed(string text)
	{
		string[] parts = text.Split('|');
		int code = parts.Length > 1 ? int.Parse(parts[1]) : -1;
		if (purchaseFailedEvent != null) purchaseFailedEvent(parts[0], code);
	}

	public void consumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}
