// Stand-in for Prime31's older Android in-app billing plugin (IABAndroid, IABAndroidManager) and its sample
// listener IABAndroidEventListener. Each call is logged and answered as a device without Google Play billing
// answers, through the Java side's callback to the IABAndroidManager object: billing not supported, the
// purchase and the restore failed.
using System;
using System.Collections;
using Prime31;
using UnityEngine;
using UnityEngine.Host;

public static class IABAndroid
{
	/// <summary>The Java side's answer: UnitySendMessage to the manager's object, which the plugin creates on first use.</summary>
	static void Send(string method, string text)
	{
		AbstractManager.initialize(typeof(IABAndroidManager));
		Engine.UnitySendMessage("IABAndroidManager", method, text);
	}

	static void Log(string call) { Debug.Log("[IABAndroid] " + call); }

	public static void init(string publicKey)
	{
		Log("init(" + publicKey + ")");
		Send("billingSupported", "0");
	}

	public static void purchaseProduct(string productId)
	{
		Log("purchaseProduct(" + productId + ")");
		Send("purchaseFailed", productId);
	}

	public static void restoreTransactions()
	{
		Log("restoreTransactions()");
		Send("transactionRestoreFailed", "Billing service unavailable on device.");
	}

	public static void stopBillingService() { Log("stopBillingService()"); }
}

/// <summary>Receives the Java side's callbacks by name and raises the static events.</summary>
public class IABAndroidManager : AbstractManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	void Awake()
	{
		gameObject.name = GetType().ToString();
		DontDestroyOnLoad(this);
	}

	public void billingSupported(string supported) { if (billingSupportedEvent != null) billingSupportedEvent(supported == "1"); }

	public void purchaseFailed(string productId) { if (purchaseFailedEvent != null) purchaseFailedEvent(productId); }

	public void transactionRestoreFailed(string error) { if (transactionRestoreFailedEvent != null) transactionRestoreFailedEvent(error); }
}

/// <summary>
/// The plugin's sample listener, as the game extends it: logs each event of IABAndroidManager while enabled;
/// the billing calls are virtual for a subclass to fill in.
/// </summary>
public class IABAndroidEventListener : MonoBehaviour
{
	void OnEnable()
	{
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
	}

	void OnDisable()
	{
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
	}

	public virtual IEnumerator IABInit() { yield break; }

	public virtual IEnumerator IABRestoreTransaction(string productId) { yield break; }

	public virtual IEnumerator purchaseProduct(string productId, bool isTimeout) { yield break; }

	public virtual void stopBillingService() { }

	public virtual void billingSupportedEvent(bool isSupported) { Debug.Log("billingSupportedEvent: " + isSupported); }

	public virtual void purchaseSucceededEvent(string productId) { Debug.Log("purchaseSucceededEvent: " + productId); }

	public virtual void purchaseCancelledEvent(string productId) { Debug.Log("purchaseCancelledEvent: " + productId); }

	public virtual void purchaseFailedEvent(string productId) { Debug.Log("purchaseFailedEvent: " + productId); }

	public virtual void transactionsRestoredEvent() { Debug.Log("transactionsRestoredEvent"); }

	public virtual void transactionRestoreFailedEvent(string error) { Debug.Log("transactionRestoreFailedEvent: " + error); }
}
