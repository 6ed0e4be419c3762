/*
 * Checks how the game's purchase, sign-in, push and offer-wall code ends up when driven through
 * scene runs. Each test sets the static plugin switches on ConstInstance, starts a scene and runs
 * a purchase or callback coroutine on the global object. It then asserts on the manager flags and
 * the log. xUnit builds a new instance for each test, so the field initializer snapshots the
 * switches before the test and the explicit Dispose puts them back afterwards. Tests that change
 * other statics (item status, prices, ad flags) restore them themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Billing, sign-in, push and offer walls through their stand-ins (J11, J12).</summary>
	public class PluginTests : SceneTest, IDisposable
	{
		/// <summary>
		/// Captured when the instance is built, which is before the test body flips any switch; the
		/// index order must match the assignments in Dispose.
		/// </summary>
		readonly bool[] switches = Switches();

		static bool[] Switches()
		{
			return new[] { ConstInstance.useVELNENO_CMIAP, ConstInstance.useVELNENO_CTIAP, ConstInstance.useVELNENO_CUIAP,
				ConstInstance.useVELNENO_UnionIAP, ConstInstance.useAndroidIAB, ConstInstance.usePushwoosh, ConstInstance.useTNKOfferWall };
		}

		/// <summary>
		/// Restores every switch from the snapshot so one test's plugin choice never leaks into the
		/// next. It also replaces CmBillingAndroid.Instance, undoing the PaidCm swap made by one
		/// test.
		/// </summary>
		void IDisposable.Dispose()
		{
			ConstInstance.useVELNENO_CMIAP = switches[0];
			ConstInstance.useVELNENO_CTIAP = switches[1];
			ConstInstance.useVELNENO_CUIAP = switches[2];
			ConstInstance.useVELNENO_UnionIAP = switches[3];
			ConstInstance.useAndroidIAB = switches[4];
			ConstInstance.usePushwoosh = switches[5];
			ConstInstance.useTNKOfferWall = switches[6];
			CmBillingAndroid.Instance = new CmBillingAndroid();
			// An explicit interface implementation cannot be called by simple name, so this call
			// reaches the inherited Dispose rather than recursing.
			Dispose();
		}

		/// <summary>Runs a coroutine of the game on the global object for the seconds given.</summary>
		void RunFor(IEnumerator routine, float seconds = 1f)
		{
			// The coroutine runs on the persistent global object, so it keeps going while the
			// scene command below advances time; the default of 1 s gives the purchase callbacks
			// time to come back.
			ConstInstance.instance.StartCoroutine(routine);
			Run("wait " + seconds);
		}

		/// <summary>
		/// Every purchase test goes through IAPData's own purchase coroutine, so the switch-based
		/// choice of billing path is what gets exercised.
		/// </summary>
		void Purchase(int idx) { RunFor(IAPData.instance.doItemPurchase(idx)); }

		[Fact]
		public void ChinaMobilePurchaseEndsUnpaidThroughItsCallback()
		{
			ConstInstance.useVELNENO_CMIAP = true;
			Start("GameLevelSelect");
			Purchase(IAPData.Item_Idx_Gold1);
			CMBillingAndroidManager cm = CMBillingAndroidManager.Instance;
			Assert.True(cm.isPurchaseCheckDone);
			Assert.False(cm.isPurchaseSucceeded);
			Assert.False(IAPData.instance.isPurchaseSucceeded());
			// The log line records each DoBilling argument in order, which pins down the product
			// id gold_30000 and the callback object and method.
			Assert.Contains("[CmBillingAndroid] DoBilling(True, True, gold_30000, \"\", CMBillingAndroidManager, OnBillingResult)", Log);
			// The answer carries the product id, then a second field; with 0 in that field the
			// manager marks the check done but not succeeded.
			Assert.Contains("BillingResult=gold_30000|0", Log);
		}

		/// <summary>
		/// Replaces the CM billing object so that its answer has 1 in the second field, delivered
		/// through the same UnitySendMessage callback route.
		/// </summary>
		internal class PaidCm : CmBillingAndroid
		{
			public override void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string objectName, string method)
			{
				com.unity3d.player.UnityPlayer.UnitySendMessage(objectName, method, billingIndex + "|1");
			}
		}

		[Fact]
		public void ACarrierAnsweringOneInTheSecondFieldIsAPaidPurchase()
		{
			ConstInstance.useVELNENO_CMIAP = true;
			// Installed before Start so the scene's purchase uses it; Dispose puts a fresh
			// CmBillingAndroid back.
			CmBillingAndroid.Instance = new PaidCm();
			Start("GameLevelSelect");
			Purchase(IAPData.Item_Idx_Gold1);
			Assert.True(IAPData.instance.isPurchaseSucceeded());
		}

		[Fact]
		public void ChinaTelecomPurchaseEndsUnpaidThroughItsCallback()
		{
			ConstInstance.useVELNENO_CTIAP = true;
			Start("GameLevelSelect");
			Purchase(IAPData.Item_Idx_Gold2);
			Assert.True(CTBillingAndroidManager.Instance.isPurchaseCheckDone);
			Assert.False(CTBillingAndroidManager.Instance.isPurchaseSucceeded);
			Assert.False(IAPData.instance.isPurchaseSucceeded());
			Assert.Contains("BillingResult=gold_60000|0", Log);
		}

		[Fact]
		public void ChinaUnicomWithoutBillingSupportSkipsTheBilling()
		{
			ConstInstance.useVELNENO_CUIAP = true;
			Start("GameLevelSelect");
			Purchase(IAPData.Item_Idx_Gold1);
			CUBillingAndroidManager cu = CUBillingAndroidManager.Instance;
			Assert.True(cu.isBillingSupportedCheckDone);
			Assert.False(cu.isBillingSupported);
			// With billing reported unsupported, the purchase step never starts, so the purchase
			// check stays false and no DoBilling line is logged.
			Assert.False(cu.isPurchaseCheckDone);
			Assert.False(IAPData.instance.isPurchaseSucceeded());
			Assert.Contains("[CUBillingAndroid] InitializeApp(CU_APP_ID, CU_CP_CODE, CU_CP_ID, Paladin, 000-0000-0000, Sniper)", Log);
			Assert.DoesNotContain("[CUBillingAndroid] DoBilling", Log);
		}

		[Fact]
		public void UnionWithoutBillingSupportEndsUnpaidAndItsPlatformInitKeepsTheBillingCheck()
		{
			ConstInstance.useVELNENO_UnionIAP = true;
			Start("GameLevelSelect");
			Purchase(IAPData.Item_Idx_Gold1);
			UnionBillingAndroidManager union = UnionBillingAndroidManager.Instance;
			Assert.True(union.isBillingSupportedCheckDone);
			Assert.False(union.isBillingSupported);
			Assert.False(IAPData.instance.isPurchaseSucceeded());
			Assert.Contains("InitResult=init|0", Log);

			// Running the platform init afterwards must not clear the earlier billing-supported
			// check, which the last assertion confirms.
			RunFor(union.DKPlatformInit());
			Assert.True(union.isDKPlatformInitCheckDone);
			Assert.False(union.isDKPlatformInit);
			Assert.True(union.isBillingSupportedCheckDone);
		}

		[Fact]
		public void GoogleIABPurchaseEndsUnpaidWhenBillingIsNotSupported()
		{
			// No switch is turned on here, so the purchase takes the Google listener path.
			Start("GameLevelSelect");
			Purchase(IAPData.Item_Idx_Gold1);
			MyGoogleIABEventListener google = MyGoogleIABEventListener.Instance;
			Assert.True(google.isBillingSupportedCheckDone);
			Assert.False(google.isBillingSupported);
			Assert.True(google.isPurchaseCheckDone);
			Assert.False(IAPData.instance.isPurchaseSucceeded());
			Assert.Contains("[GoogleIAB] init(GOOGLE_PLAY_PUBLIC_KEY)", Log);
			Assert.Contains("billingNotSupportedEvent: Billing service unavailable on device.", Log);
		}

		[Fact]
		public void IABAndroidTakesThePurchaseWithoutAGoogleIABListener()
		{
			Start("GameLevelSelect");
			// Destroy takes effect at the end of the frame, hence the one-frame run before
			// purchasing; without the listener the purchase falls to MyIABAndroidEventHandler.
			UnityEngine.Object.Destroy(MyGoogleIABEventListener.Instance.gameObject);
			Run("frames 1");
			Purchase(IAPData.Item_Idx_Gold1);
			MyIABAndroidEventHandler iab = Find<MyIABAndroidEventHandler>();
			Assert.True(iab.isBillingSupportedCheckDone);
			Assert.False(iab.isBillingSupported);
			Assert.True(iab.isPurchaseCheckDone);
			Assert.False(iab.isPurchaseSucceeded);
			Assert.False(IAPData.instance.isPurchaseSucceeded());
			Assert.Contains("[IABAndroid] purchaseProduct(gold_30000)", Log);
		}

		[Fact]
		public void GoogleIABListenerHandlesAFailedPurchaseAndTheInventory()
		{
			Start("GameLevelSelect");
			MyGoogleIABEventListener google = MyGoogleIABEventListener.Instance;
			// Forces billing to read as supported so purchaseProduct goes as far as the
			// failed-purchase event, which reports response 3.
			google.billingSupportedEvent();
			RunFor(google.purchaseProduct("gold_30000", true));
			Assert.True(google.isPurchaseCheckDone);
			Assert.False(google.isPurchaseSucceeded);
			Assert.Contains("purchaseFailedEvent: Billing service unavailable on device., response: 3", Log);

			RunFor(google.queryInventory(new[] { "gold_30000" }));
			Assert.True(google.isRestoreCheckDone);
			Assert.False(google.isRestoreSucceeded);

			// Only the Purchased entry marks its item owned; the Refunded one leaves gold_60000
			// unowned, while its sku info still sets that item's price.
			google.queryInventorySucceededEvent(
				new List<GooglePurchase> {
					new GooglePurchase { productId = "gold_30000", purchaseState = GooglePurchase.GooglePurchaseState.Purchased },
					new GooglePurchase { productId = "gold_60000", purchaseState = GooglePurchase.GooglePurchaseState.Refunded } },
				new List<GoogleSkuInfo> { new GoogleSkuInfo { productId = "gold_60000", price = "$1.99" } });
			Assert.True(google.isRestoreSucceeded);
			Assert.True(IAPData.instance.getItemStatus(IAPData.Item_Idx_Gold1));
			Assert.False(IAPData.instance.getItemStatus(IAPData.Item_Idx_Gold2));
			Assert.Equal("$1.99", IAPData.instance.ItemPrice[IAPData.Item_Idx_Gold2]);
			// IAPData is global, so the owned flag and the price set above are reset for later
			// tests.
			IAPData.instance.setItemStatus("gold_30000", false);
			IAPData.instance.setItemPrice("gold_60000", null);
		}

		[Fact]
		public void TheStartUpSignInEndsNotSignedInTheBillingCheckNotSupportedAndCloudSaveNotSignedIn()
		{
			Start("GameLevelSelect");
			// Lets the start-up sign-in and billing checks finish before their flags are read.
			Run("wait 1");
			MyGPGSEventListener gpgs = MyGPGSEventListener.Instance;
			Assert.True(gpgs.isAuthenticationCheckDone);
			Assert.False(gpgs.isAuthenticationSucceeded);
			Assert.Contains("authenticationFailedEvent: not signed in", Log);
			// Failing sign-in means no snapshot is loaded, and with billing unsupported no
			// inventory query is made.
			Assert.DoesNotContain("loadSnapshot(", Log);
			Assert.True(MyGoogleIABEventListener.Instance.isBillingSupportedCheckDone);
			Assert.Contains("billingNotSupportedEvent: Billing service unavailable on device.", Log);
			Assert.DoesNotContain("queryInventory(", Log);

			// Saving while not signed in finishes the save check as failed without calling
			// saveSnapshot.
			RunFor(gpgs.doGameSaveData(MyGPGSEventListener.SLOT_KEY2, MyGPGSEventListener.SLOT_DESC2, "data"));
			Assert.True(gpgs.isCloudDataSaveDone);
			Assert.False(gpgs.isCloudDataSaveSucceeded);
			Assert.DoesNotContain("saveSnapshot(", Log);
		}

		[Fact]
		public void CheckPluginRemovesTheObjectsOfSwitchedOffPluginsAndPushwooshGetsItsCode()
		{
			ConstInstance.useVELNENO_CTIAP = true;
			ConstInstance.useTNKOfferWall = false;
			Start("GameLevelSelect");
			Assert.Null(GameObject.Find("CMBillingAndroidManager"));
			Assert.Null(GameObject.Find("TNKAndroidManager"));
			Assert.Null(GameObject.Find("PushwooshCheck"));
			Assert.NotNull(GameObject.Find("CTBillingAndroidManager"));
			Assert.NotNull(GameObject.Find("MyGoogleIABEventListener"));

			ConstInstance.usePushwoosh = true;
			// The scene is started a second time so the plugin check runs again, now with the push
			// switch on, and adds PushNotificator to PushwooshCheck.
			Start("GameLevelSelect");
			Assert.NotNull(GameObject.Find("PushwooshCheck").GetComponent<PushNotificator>());
			Assert.Equal("PUSHWOOSH_APP_CODE_EN", Pushwoosh.APP_CODE);
		}

		[Fact]
		public void AnOfferWallCallbackReachesItsListenerAndAMalformedPointsStringDoesNot()
		{
			ConstInstance.useTNKOfferWall = true;
			Start("GameLevelSelect");
			Run("send TNKAndroidManager getUpdatePoints 120", "send TNKAndroidManager getSpendPointsResponseFailed no points");
			Assert.Contains("getUpdatePointsEvent: 120", Log);
			Assert.Contains("getSpendPointsResponseFailedEvent: no points", Log);

			// The value has a letter in place of a digit, so parsing throws FormatException and
			// the listener event is never raised.
			Run("send TNKAndroidManager getUpdatePoints 12O");
			Assert.Contains("FormatException", Log);
			Assert.DoesNotContain("getUpdatePointsEvent: 12O", Log);
		}

		[Fact]
		public void AViewerMadeWhileAdsAreOffDoesNothing()
		{
			Start("GameLevelSelect");
			// These flags are static; the finally block sets them back so later tests see ads on.
			UmengViewer.isShowAds = false;
			YijifenViewer.isShowAds = false;
			try
			{
				new UmengViewer(0, 0, false).showExchange();
				new YijifenViewer().init(10, 0, false);
				Assert.DoesNotContain("[java]", Log);
			}
			finally { UmengViewer.isShowAds = YijifenViewer.isShowAds = true; }
		}

		[Fact]
		public void ThePausePageAndTheResultPageShowTheBannerThroughTheJavaSide()
		{
			Start("Stage1");
			// Pausing the app opens the pause page, whose banner setup is logged as a call on the
			// Java side.
			Run("frames 2", "apppause true");
			Assert.Contains("[java] com.paladin.Admob.AdMobViewer#setupAds(1, 81,", Log);
			Run("click quitTexture", "wait 3");
			Assert.True(GameObject.Find("GameResult/GameResultPage/buttonTextures0").GetComponent<GUITexture>().enabled);
			// Takes the last setupAds line in the log, so it checks the call made by the result
			// page rather than the earlier pause page call.
			Assert.StartsWith("[java] com.paladin.Admob.AdMobViewer#setupAds(1, 81,", Log.Split('\n').Last(l => l.Contains("AdMobViewer#setupAds")));
		}
	}
}
