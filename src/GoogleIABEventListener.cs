/*
 * Logs each Google in-app billing event through one persistent object. The object subscribes to
 * the manager's static events while enabled and unsubscribes when disabled. Handlers are public
 * virtual, so a subclass can override them to act on results; so are the billing calls, which a
 * subclass fills in. Awake keeps the first instance and
 * destroys later duplicates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoogleIABEventListener : MonoBehaviour  {

	/// <summary>
	/// Set by the first Awake; any later object that finds it non-null destroys its GameObject
	/// instead.
	/// </summary>
	public static GoogleIABEventListener instance = null;

		
		/// <summary>
		/// This field is private, starts true and is never assigned here, so every handler logs
		/// even in release builds.
		/// </summary>
		private bool GoogleIABDebug = true;

		public virtual void Awake() {
			if(instance) {
				GameObject.Destroy(gameObject);
				
			} else {
				instance = this;
				// Renames the GameObject to the concrete type name, which for a subclass is the
				// subclass name.
				gameObject.name = this.GetType().ToString();
				DontDestroyOnLoad(this);
				
			}
		}

		/// <summary>
		/// Each subscription has a matching removal in OnDisable; without that pair, the static
		/// events would keep calling a disabled or destroyed listener or subscribe it twice after
		/// it is re-enabled.
		/// </summary>
		void OnEnable() {
				GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
				GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
				GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
				GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
				GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
				GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
				GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
				GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		}
		
		void OnDisable() {
				GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
				GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
				GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
				GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
				GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
				GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
				GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
				GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		}
		
		
		// Billing calls, filled in by a subclass
		public virtual void setPaused( bool paused ) {}
		
		public virtual IEnumerator IABInit() { yield break; }
		
		public virtual IEnumerator queryInventory( string[] productIds ) { yield break; }
		
		public virtual IEnumerator purchaseProduct( string productId, bool isTimeout ) { yield break; }
		
		public virtual IEnumerator consumeProduct( string productId, bool isTimeout ) { yield break; }
		
		public virtual void stopBillingService() {}
		
		
		// Listener functions go here
		public virtual void billingSupportedEvent() {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						Debug.Log( "billingSupportedEvent" );
				}
		}
		
		public virtual void billingNotSupportedEvent( string error ) {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						Debug.Log( "billingNotSupportedEvent: " + error );
				}
		}
		
		/// <summary>
		/// Both lists are ignored here; an override must read them to learn owned purchases and SKU
		/// details.
		/// </summary>
		public virtual void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						Debug.Log( "queryInventorySucceededEvent" );
				}
		}
		
		public virtual void queryInventoryFailedEvent( string error ) {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						Debug.Log( "queryInventoryFailedEvent: " + error );
				}
		}
		
		/// <summary>
		/// Receives the purchase data and its signature but logs neither.
		/// </summary>
		public virtual void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						Debug.Log( "purchaseCompleteAwaitingVerificationEvent" );
				}
		}
		
		public virtual void purchaseSucceededEvent( GooglePurchase purchase ) {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						// productId is read without a check, so the purchase argument must be
						// non-null.
						Debug.Log( "purchaseSucceededEvent: " + purchase.productId );
				}
		}
		
		public virtual void purchaseFailedEvent( string error, int response ) {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
				}
		}
		
		public virtual void consumePurchaseSucceededEvent( GooglePurchase purchase ) {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						Debug.Log( "consumePurchaseSucceededEvent: " + purchase.productId );
				}
		}
		
		/// <summary>
		/// Like every other handler, this one only logs the error text it receives.
		/// </summary>
		public virtual void consumePurchaseFailedEvent( string error ) {
				if (Debug.isDebugBuild || GoogleIABDebug) {
						Debug.Log( "consumePurchaseFailedEvent: " + error );
				}

		}


}
