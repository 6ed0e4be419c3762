using UnityEngine;
using System.Collections;

[System.Serializable]
public class MyIABAndroidEventHandler : IABAndroidEventListener
{
		/// <summary>
		/// Index into ItemStatus for Non-Consumable Item(Ad_Remove)
		/// </summary>
		public static int ItemIndex_AD_REMOVE = 0;
		public static string Android_Public_Key = @"YOUR_GOOGLE_PLAY_LICENSE_KEY";
		/// <summary>
		/// ID: Non-Consumable Item(Ad_Remove)
		/// </summary>
		public static string ItemID_AD_REMOVE = "iab_001";
		/// <summary>
		/// ID: Non-Consumable Item(STAGE_8)
		/// </summary>
		public static string ItemID_STAGE_8 = "iab_002";
		/// <summary>
		/// Index into ItemStatus for Non-Consumable Item(STAGE_8)
		/// </summary>
		public static int ItemIndex_STAGE_8 = 1;
		/// <summary>
		/// The item status. true: purchased, false: cancelled or not purchased
		/// </summary>
		[HideInInspector]
		public bool[] ItemStatus = new bool[2];
		/// <summary>
		/// check done: response of check billing supported
		/// </summary>
		[HideInInspector]
		public bool isBillingSupportedCheckDone;
		/// <summary>
		/// response of check billing supported: true or false
		/// </summary>
		[HideInInspector]
		public bool isBillingSupported;
		/// <summary>
		/// check done: response of restore purchased items
		/// </summary>
		[HideInInspector]
		public bool isRestoreCheckDone;
		/// <summary>
		/// response of restore purchased items: true or false
		/// </summary>
		[HideInInspector]
		public bool isRestoreTransactions;
		/// <summary>
		/// Purchase check done: response of purchasing operation
		/// </summary>
		[HideInInspector]
		public bool isPurchaseCheckDone;
		/// <summary>
		/// response of purchasing operation: true or false
		/// </summary>
		[HideInInspector]
		public bool isPurchaseSucceeded;
		
		float processTime;
		float TimeOut = 30f;


		/// <summary>
		/// Inits the IAB. Check whether billing is supported
		/// </summary>
		/// <returns>The init.</returns>
		public override IEnumerator IABInit ()
		{
				isBillingSupportedCheckDone = false;

				processTime = 0;

				IABAndroid.init (Android_Public_Key);

				while (!isBillingSupportedCheckDone) {
						yield return new WaitForSeconds (0.5f);
						processTime += 0.5f;
						if (processTime >= TimeOut)
								isBillingSupportedCheckDone = true;
				}
		}

		/// <summary>
		/// Restore purchased items
		/// </summary>
		/// <returns>The restore transaction.</returns>
		/// <param name="productId">Product identifier.</param>
		public override IEnumerator IABRestoreTransaction (string productId)
		{
				isRestoreCheckDone = false;

				processTime = 0;

				IABAndroid.restoreTransactions ();

				while (!isRestoreCheckDone) {
						yield return new WaitForSeconds (0.5f);
						processTime += 0.5f;
						if (processTime >= TimeOut)
								isRestoreCheckDone = true;
				}
		}

		/// <summary>
		/// Purchases the product.
		/// </summary>
		/// <returns>The product.</returns>
		/// <param name="productId">Product identifier.</param>
		public override IEnumerator purchaseProduct (string productId, bool isTimeout)
		{
				isPurchaseCheckDone = false;

				processTime = 0;

				if (!isBillingSupported)
						yield return StartCoroutine (IABInit ());

				IABAndroid.purchaseProduct (productId);

				if (isTimeout) {
						while (!isPurchaseCheckDone) {
								yield return new WaitForSeconds (0.5f);
								processTime += 0.5f;
								if (processTime >= TimeOut)
										isPurchaseCheckDone = true;
						}
				}
		}

		/// <summary>
		/// Stops the billing service.
		/// </summary>
		public override void stopBillingService ()
		{
				IABAndroid.stopBillingService ();
		}

		#region eventreceiver

		/// <summary>
		/// check whether billing is supported
		/// </summary>
		/// <param name="isSupported">If set to <c>true</c> is supported.</param>
		public override void billingSupportedEvent (bool isSupported)
		{
				base.billingSupportedEvent (isSupported);
				isBillingSupported = isSupported;
				isBillingSupportedCheckDone = true;
		}
		
		/// <summary>
		/// Purchase succeeded event
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		public override void purchaseSucceededEvent (string productId)
		{
				base.purchaseSucceededEvent (productId);
			if (productId == ItemID_AD_REMOVE)  //Non-Consumable Item(Ad_Remove)
			ItemStatus[ItemIndex_AD_REMOVE] = true;
			else if (productId == ItemID_STAGE_8)  //Non-Consumable Item(STAGE_8)
			ItemStatus[ItemIndex_STAGE_8] = true;
			else if (productId == "android.test.purchased" && Debug.isDebugBuild)
				ItemStatus[ItemIndex_AD_REMOVE] = true;
				isPurchaseSucceeded = true;
				isPurchaseCheckDone = true;
		}

		/// <summary>
		/// Purchase cancelled event.
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		public override void purchaseCancelledEvent (string productId)
		{
				base.purchaseCancelledEvent (productId);
			if (productId == ItemID_AD_REMOVE)  //Non-Consumable Item(Ad_Remove)
			ItemStatus[ItemIndex_AD_REMOVE] = false;
			else if (productId == ItemID_STAGE_8)  //Non-Consumable Item(STAGE_8)
			ItemStatus[ItemIndex_STAGE_8] = false;
			else if (productId == "android.test.cancelled")
				ItemStatus[ItemIndex_AD_REMOVE] = false;
				isPurchaseSucceeded = false;
				isPurchaseCheckDone = true;
		}

		/// <summary>
		/// Purchase failed event.
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		public override void purchaseFailedEvent (string productId)
		{
				base.purchaseFailedEvent (productId);
				isPurchaseSucceeded = false;
				isPurchaseCheckDone = true;
		}
		
		/// <summary>
		/// restore purchased items succeeded event
		/// </summary>
		public override void transactionsRestoredEvent ()
		{
				base.transactionsRestoredEvent ();
				isRestoreCheckDone = true;
				isRestoreTransactions = true;
		}

		/// <summary>
		/// Transaction restore failed event.
		/// </summary>
		/// <param name="error">Error.</param>
		public override void transactionRestoreFailedEvent (string error)
		{
				base.transactionRestoreFailedEvent (error);
				isRestoreCheckDone = true;
				isRestoreTransactions = false;
		}

		#endregion
}
