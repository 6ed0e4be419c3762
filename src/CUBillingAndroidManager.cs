/*
 * Persistent singleton for the CU carrier's billing, run in two steps that each poll a flag.
 * IABInit passes the app and company constants to the bridge, then waits until onInitResult
 * reports whether billing is supported or 300 real seconds pass. Billing then buys an item by id,
 * name and cost only if that support flag is true, waiting the same way for onBillingResult. Both
 * callbacks parse a '|'-separated result and treat "1" in the second field as success.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Paladin.Util;
using Paladin.Network;
using Paladin.IAP;

[Serializable]
public class CUBillingAndroidManager : MonoBehaviour
{
	static public CUBillingAndroidManager Instance;
	
	bool isTest = false;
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
	
	float TimeOut = 300f; // Time While Billing Process;	
	float TimePass;
		
	public virtual void Awake()
	{	
		// With the flag off, Instance stays null and the object is left as is.
		if(!ConstInstance.useVELNENO_CUIAP) return;
		
		if(Instance)
		{
	      		if(Instance != this) GameObject.Destroy(this.gameObject);
      		} else
      		{
			Instance = this;
			DontDestroyOnLoad(this);
      		}
	}

	public virtual void Start()
	{
	}

    public virtual void onInitResult(String result)
    {
        Debug.Log("BillingResult=" + result);
        // Set before parsing, so a malformed result still ends IABInit's wait but throws before
        // support is decided.
        isBillingSupportedCheckDone = true;
        string[] arrRes = result.Split(new Char[] { '|' });
        isBillingSupported = ("1" == arrRes[1]); //message 가 success 일때만 true.
    }

    public virtual void onBillingResult(String result)
    {
        Debug.Log("BillingResult=" + result);
        isPurchaseCheckDone = true;
        string[] arrRes = result.Split(new Char[] { '|' });
        isPurchaseSucceeded = ("1" == arrRes[1]); //message 가 success 일때만 true.             
    }

	public virtual IEnumerator IABInit()
	{
		if(Debug.isDebugBuild) Debug.Log("CUBillingAndroidManager IABInit");
		
		// Cleared so the loop waits for this init's callback, not an earlier one.
		isBillingSupportedCheckDone = false;
		float processTime = 0;
		
		CUBillingAndroid.Instance.InitializeApp(ConstInstance.AppID_VELNENO_CU, ConstInstance.CPCode_VELNENO_CU, ConstInstance.CPID_VELNENO_CU
				, ConstInstance.VELNENO_COMPANY, ConstInstance.VELNENO_TEL, ConstInstance.VELNENO_GAME);
				
		while(!isBillingSupportedCheckDone)
		{
			TimePass = Time.realtimeSinceStartup;
			yield return StartCoroutine( Utility.WaitForSeconds(0.5f) );
			processTime += Time.realtimeSinceStartup - TimePass;	
			
			// A timeout ends the wait with isBillingSupported unchanged, which stays false unless
			// an earlier init succeeded.
			if(processTime >= TimeOut) 	isBillingSupportedCheckDone = true;
		}
	}
 	
 	public virtual IEnumerator Billing(string itemID, string itemName, string itemCost)
	{
		// Billing needs a completed, successful IABInit; without it the coroutine ends at once and
		// leaves isPurchaseCheckDone and isPurchaseSucceeded as they were.
		if(!isBillingSupported) yield break;
		if(Debug.isDebugBuild)
			Debug.Log("CUBillingAndroidManager Billing, itemID=" + itemID + ",itemName=" + itemName + ",itemCost=" + itemCost);
		
		
		isPurchaseCheckDone = false;
		
		float processTime = 0;
		
		// Name and cost are passed as strings, exactly as the caller gives them.
		CUBillingAndroid.Instance.DoBilling(itemID, itemName, itemCost);
		
		while(!isPurchaseCheckDone)
		{
			TimePass = Time.realtimeSinceStartup;
			yield return StartCoroutine( Utility.WaitForSeconds(0.5f) );
			processTime += Time.realtimeSinceStartup - TimePass;	
			
			// A timeout marks the check done without setting isPurchaseSucceeded.
			if(processTime >= TimeOut) 	isPurchaseCheckDone = true;
		}
	}
}
