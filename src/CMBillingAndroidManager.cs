/*
 * Keeps one persistent billing component for the CM carrier and turns the Android billing bridge's
 * asynchronous callbacks into public flags that coroutines poll. When the CM flag is on, the first
 * instance survives scene loads and, on an Android device, initializes the bridge. Billing asks
 * the bridge to buy an item only when its activate flag is false, then waits until OnBillingResult
 * sets isPurchaseCheckDone or 300 real seconds pass. DoBilling is given "OnBillingResult" as a
 * string, so that name and the method must stay in step. queryInventory copies each product's
 * activate flag into IAPData and reports the restore as done and successful at once.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Paladin.Util;

[Serializable]
public class CMBillingAndroidManager : MonoBehaviour
{
	static public CMBillingAndroidManager Instance;
	
	[HideInInspector]
	public bool isRestoreCheckDone = false;
	[HideInInspector]
	public bool isRestoreSucceeded = false;
	[HideInInspector]
	public bool isPurchaseCheckDone = false;
	[HideInInspector]
	public bool isPurchaseSucceeded = false;
	
	/// <summary>
	/// Seconds of real time that Billing waits for a callback before giving up.
	/// </summary>
	float TimeOut = 300f; // Time While Billing Process;	
	float TimePass;
	
	public virtual void Awake()
	{	
		// With the flag off, Instance stays null and this object is neither kept nor destroyed.
		if(!ConstInstance.useVELNENO_CMIAP) return;
			
		// A later copy, for example from a reloaded scene, destroys its own GameObject so the
		// first instance stays the only one.
		if(Instance)
		{
	      		if(Instance != this) GameObject.Destroy(this.gameObject);
		} else
	  	{
			Instance = this;
			DontDestroyOnLoad(this);
			if (Application.platform == RuntimePlatform.Android)
			{
				// Runs only on a device, so in the editor the bridge is never initialized.
				CmBillingAndroid.Instance.InitializeApp();
			}
		}
	}
	
	public virtual void Start()
	{
	}
	
	public static bool IsMusicEnabled()
	{
		return CmBillingAndroid.Instance.IsMusicEnabled();
	}
	
    public virtual void OnBillingResult(string result)
    {
        // The result is read as '|'-separated fields with "1" in the second field for success,
        // e.g. "x|1" gives true and "x|0" false; a result with no '|' throws after
        // isPurchaseCheckDone is already set.
        Debug.Log("BillingResult=" + result);
        isPurchaseCheckDone = true;
        string[] arrRes = result.Split(new Char[] { '|' });
        isPurchaseSucceeded = ("1" == arrRes[1]); //message 가 success 일때만 true.
    }

    public virtual void OnLoginResult(string result)
    {
        if (Debug.isDebugBuild) Debug.Log("LoginResult=" + result);
    }

	public virtual IEnumerator Billing(string itemID, bool isItemRepeated)
	{
		if(Debug.isDebugBuild)	Debug.Log("CMBillingAndroidManager Billing, itemID =" + itemID);
		
		// Cleared first so the wait loop below needs a fresh callback.
		isPurchaseCheckDone = false;
		float processTime = 0;

		//acquired item = not activated don't check
		
		if(!CmBillingAndroid.Instance.GetActivateFlag(itemID))
		{
			try
			{
				CmBillingAndroid.Instance.DoBilling(true, isItemRepeated, itemID, string.Empty, "CMBillingAndroidManager", "OnBillingResult");
			}catch(Exception e){
				print(e.Message);
				isPurchaseCheckDone = true;
			}
			
			while(!isPurchaseCheckDone)
			{
				TimePass = Time.realtimeSinceStartup;
				// Elapsed time is measured, not counted per loop, e.g. six waits of about 0.5 s
				// add about 3 s to processTime.
				yield return StartCoroutine( Utility.WaitForSeconds(0.5f) );
				processTime += Time.realtimeSinceStartup - TimePass;	
			
				// A timeout marks the check done but not successful, so callers must also read
				// isPurchaseSucceeded.
				if(processTime >= TimeOut) 	isPurchaseCheckDone = true;
			}
		}
		   else isPurchaseCheckDone = true;
	}
	
	public virtual void queryInventory(string[] productIds)
	{
		//acquired item = not activated don't check
		
        for (int i = 0; i < productIds.Length; i++)
		{
			IAPData.instance.setItemStatus(productIds[i], CmBillingAndroid.Instance.GetActivateFlag(productIds[i]), true);
        }
		
        // Both flags are set right away, since the loop reads flags without waiting for a
        // callback.
        isRestoreCheckDone = true;
        isRestoreSucceeded = true;
    }
}
