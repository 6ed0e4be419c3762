/*
 * Keeps one persistent object that holds the current Android activity for store calls and receives
 * the store's result callbacks by message name. Each request type has a pair of flags: a done flag
 * that ends the matching wait loop and a succeeded flag for the outcome. Wait loops poll every
 * half second and add to processTime, stopping when a callback sets the done flag or when
 * processTime reaches TimeOut. Awake must run before any store call, since every call goes through
 * the activity it fetches.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class TStoreAndroidManager : MonoBehaviour {
	private static TStoreAndroidManager _instance;
	[HideInInspector]
	public bool isBillingSupportedCheckDone = false;
	[HideInInspector]
	public bool isBillingSupported = false;
	[HideInInspector]
	public bool isRestoreCheckDone = false;
	[HideInInspector]
	public bool isRestoreSucceeded = false;
	[HideInInspector]
	public bool isPurchaseCheckDone = false;
	[HideInInspector]
	public bool isPurchaseSucceeded = false;
	/// <summary>
	/// Seconds waited so far, shared by the init, purchase and restore loops; each loop resets it
	/// to zero when it starts.
	/// </summary>
	public float processTime = 0f;
	public string androidLog = "No Log";
	/// <summary>
	/// Wait limit in seconds; with half-second polls the default of 60 allows 120 checks before the
	/// done flag is forced.
	/// </summary>
	public float TimeOut = 60f;
	public AndroidJavaObject activity;
	
	string[] productIds;
	
	void Awake() {
		// A second copy destroys its whole game object, so only the first instance and its
		// activity reference survive scene loads.
		if(_instance) {
			if (_instance != this) {
				Destroy(gameObject);
			}
		}
		else {
			_instance = this;
			// Renames the object to the class name so that messages sent to that object name reach
			// the callback methods below.
			gameObject.name = _instance.GetType().ToString();
			DontDestroyOnLoad(this);
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}
	  
	// Use this for initialization
	IEnumerator Start () {
		yield return StartCoroutine(Initialize());
	}
	
	IEnumerator Initialize()
	{
		isBillingSupportedCheckDone= false;
		processTime = 0f;
		TStoreInAppManager.Instance.InitAPLib();
		
		// On timeout only the done flag is set; isBillingSupported keeps its current value, which
		// is false unless onInitSuccess has run.
		while(!isBillingSupportedCheckDone)
		{
			yield return new WaitForSeconds(0.5f);
			processTime += 0.5f;
			
			if(processTime >= TimeOut)
			{
				isBillingSupportedCheckDone = true;
			}
		}
	}
	
	void AndroidLog(string newAndroidLog)
	{
		this.androidLog = newAndroidLog;
	}
	
	/************************************ onInitSuccess ***********************************/
	void onInitSuccess() {
		Debug.Log ("TStoreAndroidManager onInitSuccess");
		this.isBillingSupported = true;
		this.isBillingSupportedCheckDone = true;
	}

	/************************************ onInitFailed ***********************************/
	void onInitFailed() {
		Debug.Log ("TStoreAndroidManager onInitFailed");
		this.isBillingSupported = false;
		this.isBillingSupportedCheckDone = true;
	}
	
	/***********************************onItemPurchaseComplete ***********************************/
	void onItemPurchaseComplete() {
		Debug.Log ("TStoreAndroidManager onItemPurchaseComplete");
		isPurchaseSucceeded = true;
		isPurchaseCheckDone = true;
	}
	
	/***********************************onPurchaseFailed ***********************************/
	void onPurchaseFailed() {
		Debug.Log ("TStoreAndroidManager onPurchaseFailed");
		isPurchaseSucceeded = false;
		isPurchaseCheckDone = true;
	}
	
	/***********************************onWholeQuery ***********************************/
	void onWholeQuery(string items) {
		Debug.Log ("TStoreAndroidManager onWholeQuery="+ items);
		// Item IDs arrive as one string joined by '#': "a#b" becomes {"a","b"}, and an empty
		// string gives a single empty entry.
		productIds = items.Split (new char[]{'#'});
		isRestoreCheckDone = true;
		isRestoreSucceeded = true;
	}
	
	/// <summary>
	/// Returns null until a restore result has arrived through onWholeQuery.
	/// </summary>
	public string[] getProductIds() {
		return productIds;
	}
	
	/***********************************onItemWholeAuthFailed ***********************************/
	void onItemWholeAuthFailed() {
		Debug.Log ("TStoreAndroidManager onItemWholeAuthFailed");
		isRestoreCheckDone = true;
		isRestoreSucceeded = false;
	}

	/***********************************onItemQueryComplete ***********************************/
	void onItemQueryComplete() {
		Debug.Log ("TStoreAndroidManager onItemQueryComplete");
	}

	/***********************************onItemAuthInfo ***********************************/
	void onItemAuthInfo(string itemAuth) {
		Debug.Log ("TStoreAndroidManager onItemAuthInfo="+ itemAuth);
	}

	/***********************************onItemAuthFailed ***********************************/
	void onItemAuthFailed() {
		Debug.Log ("TStoreAndroidManager onItemAuthFailed");
	}

	/***********************************onItemUseQuery ***********************************/
	void onItemUseQuery(string item) {
		Debug.Log ("TStoreAndroidManager onItemUseQuery="+ item);
	}

	/***********************************onItemUseFailed ***********************************/
	void onItemUseFailed() {
		Debug.Log ("TStoreAndroidManager onItemUseFailed");
	}

	public static TStoreAndroidManager Instance {
		get {
			return _instance;
		}
	}
}
