/*
 * Persistent singleton for the CT carrier's billing: Billing starts a purchase through the bridge
 * and polls every 0.5 s until onBillingResult marks the check done or 300 real seconds pass.
 * Unlike the CM manager, it does no initialization and no owned-item check.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Paladin.Util;

[Serializable]
public class CTBillingAndroidManager : MonoBehaviour
{
	static public CTBillingAndroidManager Instance;
	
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
		if(!ConstInstance.useVELNENO_CTIAP) return;
		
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
	
    public virtual void onBillingResult(String result)
    {
        Debug.Log("BillingResult=" + result);
		// Set before parsing, so a result without '|' still ends the wait but throws before
		// success is set.
		isPurchaseCheckDone = true;
		string[] arrRes = result.Split(new Char[] { '|' });
		isPurchaseSucceeded = ("1"==arrRes[1]); //message 가 success 일때만 true. 
	}

 	
 	public virtual IEnumerator Billing(string itemID)
	{
		if(Debug.isDebugBuild) Debug.Log("CTBillingAndroidManager Billing, itemID =" + itemID);
			
		isPurchaseCheckDone = false;
		float processTime = 0;
	
		// No try/catch here; an exception from the bridge ends the coroutine.
		CTBillingAndroid.Instance.DoBilling(itemID);

		while(!isPurchaseCheckDone)
		{
			TimePass = Time.realtimeSinceStartup;
			yield return StartCoroutine( Utility.WaitForSeconds(0.5f) );
			processTime += Time.realtimeSinceStartup - TimePass;	
			
			// On timeout, isPurchaseSucceeded keeps whatever value it had before.
			if(processTime >= TimeOut) 	isPurchaseCheckDone = true;
		}
	}
}
