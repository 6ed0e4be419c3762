/*
 * Wraps Google Play billing calls (init, inventory query, purchase, consume) as coroutines that
 * clear a done flag, start the native call and poll until an event override below sets it. Where a
 * timeout is checked it is 300 s. Purchase states and SKU prices are written into IAPData.instance
 * by the events. purchaseProduct runs IABInit first when billing is not yet known to work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class MyGoogleIABEventListener : GoogleIABEventListener
{
	public static MyGoogleIABEventListener Instance;
	
	[HideInInspector]  public bool isBillingSupportedCheckDone=false;
	[HideInInspector]  public bool isBillingSupported=false;
	
	[HideInInspector]  public bool isRestoreCheckDone=false;
	[HideInInspector]  public bool isRestoreSucceeded=false;

	[HideInInspector]  public bool isPurchaseCheckDone=false;
	[HideInInspector]  public bool isPurchaseSucceeded=false;
	
	[HideInInspector]  public bool isConsumeProductCheckDone=false;
	[HideInInspector]  public bool isConsumeProductSucceeded=false;
	
	private float processTime=0;
	private float TimeOut=300f;
	
	public MyGoogleIABEventListener(){
		TimeOut=300f;
	}

	private AndroidJavaObject obj_GooglePlayActivity = null;
	public override void Awake()
	{
		// With useAndroidIAB off, none of base.Awake, Instance or the Java activity is set, so
		// setPaused does nothing.
		if (ConstInstance.useAndroidIAB)
		{	
		base.Awake();
		if (!Instance) Instance=this;
		AndroidJavaClass activity = new AndroidJavaClass("com.paladin.Main.MainActivity");
		obj_GooglePlayActivity = activity.GetStatic<AndroidJavaObject>("instance");
		}
	}
	
	public override void setPaused(bool paused){
		// Forwarded to the Java activity only when Awake found it.
		if(obj_GooglePlayActivity!=null)obj_GooglePlayActivity.Call("setPaused", new object[]{paused});
	}
	
	public override IEnumerator IABInit(){
		isBillingSupportedCheckDone=false;		
		processTime=0;
		GoogleIAB.init(  ConstInstance.Google_Public_Key);
		// Ends on billingSupportedEvent or billingNotSupportedEvent, or after 300 s with
		// isBillingSupported unchanged.
		while (!isBillingSupportedCheckDone){
			yield return new WaitForSeconds(0.5f);
			processTime+=0.5f;
			if (processTime>=TimeOut) isBillingSupportedCheckDone=true;
		}
	}
	
	public override IEnumerator queryInventory(string[] productIds){
		isRestoreCheckDone=false;
		processTime=0;
		GoogleIAB.queryInventory( productIds );
		while (!isRestoreCheckDone){
			yield return new WaitForSeconds(0.5f);
			processTime+=0.5f;
			if (processTime>=TimeOut) isRestoreCheckDone=true;
		}
	}
	
	public override IEnumerator purchaseProduct(string productId, bool isTimeout){
		isPurchaseCheckDone=false;
		processTime=0;
	 
		// Billing not yet known to work triggers IABInit first. If it still does not work, no
		// purchase starts and isPurchaseCheckDone is set with isPurchaseSucceeded left as it was.
		if (!isBillingSupported) yield return StartCoroutine(IABInit());
		if (isBillingSupported){
			GoogleIAB.purchaseProduct( productId );
			// With isTimeout the loop never advances processTime, so it ends only on
			// purchaseSucceededEvent or purchaseFailedEvent; without it the coroutine returns
			// right after the request.
			if (isTimeout) while (!isPurchaseCheckDone){
				yield return new WaitForSeconds(0.5f);
			}		
		}
		else
		isPurchaseCheckDone=true;
	}
	
	public override IEnumerator consumeProduct(string productId, bool isTimeout){
		isConsumeProductCheckDone=false;
		processTime=0;
		// Without billing support the consume is skipped and marked done at once; otherwise the
		// wait, with isTimeout, stops at an event or after 300 s.
		if (isBillingSupported){		
			GoogleIAB.consumeProduct( productId );
			if (isTimeout) while (!isConsumeProductCheckDone){
				yield return new WaitForSeconds(0.5f);
				processTime+=0.5f;
				if (processTime>=TimeOut) isConsumeProductCheckDone=true;
			}
		}
		else 
		isConsumeProductCheckDone=true;
	}
	
	public override void stopBillingService(){
		GoogleIAB.unbindService();
	}
	
	
	// Google Billing Event
	#region Google Billing Event
	public override void billingSupportedEvent()
	{
		base.billingSupportedEvent();
		isBillingSupported=true;
		isBillingSupportedCheckDone=true;
	}
	
	public override void billingNotSupportedEvent( string error )
	{
		base.billingNotSupportedEvent(error);
		isBillingSupported=false;
		isBillingSupportedCheckDone=true;
	}

	public override void purchaseSucceededEvent( GooglePurchase purchase )
	{
		base.purchaseSucceededEvent(purchase);
		// The product is marked owned only in the Purchased state and cleared in any other, yet
		// isPurchaseSucceeded is set true either way because the event arrived.
		if (purchase.purchaseState==GooglePurchase.GooglePurchaseState.Purchased)
		{
			IAPData.instance.setItemStatus(purchase.productId,true);
			Debug.Log("purchaseSucceededEvent productId="+purchase.productId);
		}
		else
		IAPData.instance.setItemStatus(purchase.productId,false);
		isPurchaseSucceeded=true;
		isPurchaseCheckDone=true;
	}

	public override void purchaseFailedEvent( string result, int responseCode )
	{
		base.purchaseFailedEvent (result,responseCode);
		isPurchaseSucceeded=false;
		isPurchaseCheckDone=true;
	}

	public override void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		base.queryInventorySucceededEvent (purchases,skus);
		// Purchases are written with a third argument of true, unlike purchaseSucceededEvent; the
		// SKU loop then records the store price of each product.
		foreach( GooglePurchase purchase in purchases )
		{
			if (purchase.purchaseState==GooglePurchase.GooglePurchaseState.Purchased)
			{
				IAPData.instance.setItemStatus(purchase.productId,true,true);
				Debug.Log("queryInventorySucceededEvent productId="+purchase.productId);				
			}
			else
			{
				IAPData.instance.setItemStatus(purchase.productId,false,true);
			}
		}
		
		foreach( GoogleSkuInfo sku in skus )
		{
			Debug.Log("queryInventorySucceededEvent productId="+sku.productId+",price="+sku.price);			
			IAPData.instance.setItemPrice(sku.productId,sku.price);
		}
		isRestoreCheckDone=true;			
		isRestoreSucceeded=true;
	}

	public override void queryInventoryFailedEvent( string error )
	{
		base.queryInventoryFailedEvent (error);
		isRestoreCheckDone=true;			
		isRestoreSucceeded=false;
	}

	public override void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		base.consumePurchaseSucceededEvent (purchase);
		isConsumeProductCheckDone=true;
		isConsumeProductSucceeded=true;
	}
	
	public override void consumePurchaseFailedEvent( string error )
	{
		base.consumePurchaseFailedEvent (error);
		isConsumeProductCheckDone=true;
		isConsumeProductSucceeded=false;
	}
	#endregion
}
