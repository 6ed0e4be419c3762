/*
 * Sends store requests to the Android activity held by TStoreAndroidManager. For purchase and
 * restore it runs as a coroutine and waits until that manager's callback sets the matching done
 * flag or the timeout passes. Callers start PopPurchaseDlg or SendItemWholeAuth with
 * StartCoroutine, wait for it to finish, then read isPurchaseSucceeded or isRestoreSucceeded on
 * the manager. InitAPLib, SendItemAuth and SendItemUse only send their request and return; their
 * results show up only as the manager's logged callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;


public class TStoreInAppManager : MonoBehaviour {

	private static TStoreInAppManager _instance;
	
	/// <summary>
	/// Passed unchanged to initAPLib together with bpIP and bpPort. It must be set in the Inspector
	/// or through setAppID before TStoreAndroidManager's Start begins initialization.
	/// </summary>
	public string appID = "YOUR_TSTORE_APP_ID";
	public string bpIP = string.Empty;
	public int bpPort = 0;
	/* TStore AppID, Public Key, bp port number. */
	
	public void setAppID(string _appID)
	{
		appID = _appID;
	}
	
	/* Send TStore init message */
	public void InitAPLib()
	{
		Debug.Log ("TStoreAndroidManager InitAPLib, appID =" + appID);
		TStoreAndroidManager.Instance.activity.Call ("initAPLib", appID, bpIP, bpPort);
	}
	
	/* Send TStore Purchase message */
	public IEnumerator PopPurchaseDlg(string itemID, string pName, string pTid, string pBpinfo)
	{
		Debug.Log ("TStoreInAppManager PopPurchaseDlg, itemID =" + itemID);
		
		// The done flag is cleared before the call, because a flag left true by an earlier
		// purchase would end this wait at once.
		TStoreAndroidManager.Instance.isPurchaseCheckDone = false;
		TStoreAndroidManager.Instance.processTime = 0f;
		
		if(TStoreAndroidManager.Instance.activity != null)
		{
			TStoreAndroidManager.Instance.activity.Call ("popPurchaseDlgWrapper", itemID, pName, pTid, pBpinfo);
			
			while(!TStoreAndroidManager.Instance.isPurchaseCheckDone)
			{
				yield return new WaitForSeconds(0.5f);
				TStoreAndroidManager.Instance.processTime += 0.5f;
				
				if(TStoreAndroidManager.Instance.processTime >= TStoreAndroidManager.Instance.TimeOut)
				{
					TStoreAndroidManager.Instance.isPurchaseCheckDone = true;
				}
			}
		}
		else
		{
			// With no activity nothing is sent, and the done flag is set at once so that a waiting
			// caller does not hang.
			TStoreAndroidManager.Instance.isPurchaseCheckDone = true;
		}
	}
	
	/* Send item auth info message. 
 	 It will be used when developer needs to manage itemUseStatus for T store package item.
 	 Before use this method, It has to be registed sales purchase item on Dev. Center of T store. */
	public void SendItemAuth(string itemID)
	{
		TStoreAndroidManager.Instance.activity.Call ("sendItemAuthWrapper", itemID);
	}
	
	/* Send restore message */
	public IEnumerator SendItemWholeAuth()
	{
		// The flag is cleared first for the same reason as in PopPurchaseDlg: a leftover true
		// value from an earlier restore would skip the wait.
		TStoreAndroidManager.Instance.isRestoreCheckDone= false;
		TStoreAndroidManager.Instance.processTime = 0f;
		
		if(TStoreAndroidManager.Instance.activity != null)
		{
			TStoreAndroidManager.Instance.activity.Call ("sendItemWholeAuthWrapper");
			
			while(!TStoreAndroidManager.Instance.isRestoreCheckDone)
			{
				yield return new WaitForSeconds(0.5f);
				TStoreAndroidManager.Instance.processTime += 0.5f;
				
				if(TStoreAndroidManager.Instance.processTime >= TStoreAndroidManager.Instance.TimeOut)
				{
					TStoreAndroidManager.Instance.isRestoreCheckDone = true;
				}
			}
		}
		else
		{
			TStoreAndroidManager.Instance.isRestoreCheckDone = true;
		}
	}
	
	/* Send item use message */
	public void SendItemUse(string itemID)
	{
		TStoreAndroidManager.Instance.activity.Call ("sendItemUseWrapper", itemID);
	}
	
	void Awake () {
		// Keeps only the first instance; any later copy removes its own game object.
		if(_instance) Destroy(gameObject);
		else {
			_instance = this;
			DontDestroyOnLoad(this);
		}
	}
	
	public static TStoreInAppManager Instance {
		get {
			return _instance;
		}
	}
}
