/*
 * Connects a native billing plugin to Unity coroutines. IABInit, Billing and DKPlatformInit each
 * ask UnionBillingAndroid to start an operation, then poll a done flag every half second until a
 * result callback sets it or 300 seconds of real time pass. The callbacks receive "x|status"
 * strings and store whether the second field equals "1" in the matching success flag, which
 * callers read after the coroutine ends. Instance keeps one persistent copy when the union IAP
 * setting is on.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using Paladin.Util;


[Serializable]
public class UnionBillingAndroidManager : MonoBehaviour
{
	private bool isTest;
	[HideInInspector]
	public bool isBillingSupportedCheckDone;
	[HideInInspector]
	public bool isBillingSupported;
	[HideInInspector]
	public bool isRestoreCheckDone;
	[HideInInspector]
	public bool isRestoreSucceeded;
	[HideInInspector]
	public bool isPurchaseCheckDone;
	[HideInInspector]
	public bool isPurchaseSucceeded;
	private float TimeOut;
	private float TimePass;
	
	[NonSerialized]
	public static UnionBillingAndroidManager Instance;
	public Action<bool> onDKPlatformInitEvent;
	[HideInInspector]
	public bool isDKPlatformInitCheckDone;
	[HideInInspector]
	public bool isDKPlatformInit;
	
	public UnionBillingAndroidManager()
	{
		// Seconds of real time each polling coroutine waits before ending with its done flag set
		// and its success flag unchanged.
		TimeOut = 300f;
	}
	
	public virtual void Awake()
	{
		if ( !ConstInstance.useVELNENO_UnionIAP )
		{
			return;
		}
		// A later copy destroys its own GameObject, so the first stays the single receiver of
		// callbacks across scene loads.
		if ( (bool)Instance )
		{
			if ( Instance != this )
			{
				Destroy( gameObject );
			}
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad( this );
		}
	}
	
	public virtual void Start()
	{
	}
	
	public static bool IsMusicEnabled()
	{
		return UnionBillingAndroid.Instance.IsMusicEnabled();
	}
	
	public static void saveMusic( bool flag )
	{
		UnionBillingAndroid.Instance.saveMusic( flag );
	}
	
	public virtual void onInitResult( string result )
	{
		Debug.Log( RuntimeServices.op_Addition( "InitResult=", result ) );
		isBillingSupportedCheckDone = true;
		string[] array = result.Split( '|' );
		// Only the field after the first '|' counts: "0|1" gives true and "0|0" gives false. The
		// result needs at least one '|' for index 1 to exist.
		isBillingSupported = "1" == array[1];
	}
	
	public virtual void onBillingResult( string result )
	{
		Debug.Log( RuntimeServices.op_Addition( "BillingResult=", result ) );
		isPurchaseCheckDone = true;
		string[] array = result.Split( '|' );
		isPurchaseSucceeded = "1" == array[1];
	}
	
	public virtual IEnumerator IABInit()
	{
		if ( Debug.isDebugBuild )
		{
			Debug.Log( "UnionBillingAndroidManager IABInit" );
		}
		isBillingSupportedCheckDone = false;
		float processTime = 0f;
		UnionBillingAndroid.Instance.InitializeApp();
		while ( !isBillingSupportedCheckDone )
		{
			TimePass = Time.realtimeSinceStartup;
			yield return StartCoroutine( Utility.WaitForSeconds( 0.5f ) );
			// Elapsed time comes from realtimeSinceStartup, so Time.timeScale does not affect it;
			// about 600 half-second waits reach 300.
			processTime += Time.realtimeSinceStartup - TimePass;
			if ( processTime >= TimeOut )
			{
				isBillingSupportedCheckDone = true;
			}
		}
	}

	public virtual IEnumerator Billing( string itemID )
	{
		// Unless IABInit reported support, the coroutine ends at once and isPurchaseSucceeded
		// keeps its earlier value.
		if ( !isBillingSupported )
		{
			yield break;
		}
		if ( Debug.isDebugBuild )
		{
			Debug.Log( RuntimeServices.op_Addition( "UnionBillingAndroidManager Billing, itemID =", itemID ) );
		}
		isPurchaseCheckDone = false;
		float processTime = 0f;
		UnionBillingAndroid.Instance.DoBilling( itemID );
		while ( !isPurchaseCheckDone )
		{
			TimePass = Time.realtimeSinceStartup;
			yield return StartCoroutine( Utility.WaitForSeconds( 0.5f ) );
			processTime += Time.realtimeSinceStartup - TimePass;
			if ( processTime >= TimeOut )
			{
				isPurchaseCheckDone = true;
			}
		}
	}
	
	public virtual IEnumerator DKPlatformInit()
	{
		if ( Debug.isDebugBuild )
		{
			Debug.Log( "UnionBillingAndroidManager DKPlatformInit" );
		}
		isDKPlatformInitCheckDone = false;
		float processTime = 0f;
		UnionBillingAndroid.Instance.DKPlatformInitSDK();
		while ( !isDKPlatformInitCheckDone )
		{
			TimePass = Time.realtimeSinceStartup;
			yield return StartCoroutine( Utility.WaitForSeconds( 0.5f ) );
			processTime += Time.realtimeSinceStartup - TimePass;
			if ( processTime >= TimeOut )
			{
				isDKPlatformInitCheckDone = true;
			}
		}
	}

	public virtual void onDKPlatformInitResult( string result )
	{
		Debug.Log( RuntimeServices.op_Addition( "DKPlatformInitResult=", result ) );
		// The plugin side is marked initialized whatever the status; isDKPlatformInit below holds
		// the parsed outcome passed to onDKPlatformInitEvent.
		UnionBillingAndroid.Instance.isDKPlatformInit = true;
		isDKPlatformInitCheckDone = true;
		string[] array = result.Split( '|' );
		isDKPlatformInit = "1" == array[1];
		if ( onDKPlatformInitEvent != null )
		{
			onDKPlatformInitEvent( isDKPlatformInit );
		}
	}
	
	public virtual void OnApplicationPause( bool pause )
	{
		// Pause and resume reach the statistics calls only when this channel setting is on.
		if ( ConstInstance.VELNENO_BaiDu_Channel )
		{
			if ( pause )
			{
				UnionBillingAndroid.Instance.DKPlatformPauseBStatistic();
			}
			else
			{
				UnionBillingAndroid.Instance.DKPlatformResumeStatistic();
			}
		}
	}
}
