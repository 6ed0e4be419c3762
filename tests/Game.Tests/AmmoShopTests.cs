/*
 * Drives the ammo shop between levels through the scene runner. Each test saves money and item
 * stock to PlayerPrefs, starts Stage1, and scripts clicks, keys and frame waits with Run. It then
 * checks the shop's labels, the saved prefs, ConstInstance's static state and the Log text.
 * OpenShop must come first in every test, since the shop rows read by Rifle exist only once the
 * shop page is open.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The ammo shop between levels (J4), opened from the result page's BuyBullet, and its buying rules.</summary>
	public class AmmoShopTests : SceneTest
	{
		/// <summary>
		/// Looked up by path on each read, so it shows the page as it is now; GameObject.Find gives
		/// null while the shop is closed, and reading Rifle then throws.
		/// </summary>
		static GameStoreItemInfo Rifle { get { return GameObject.Find("GameStorePage/uiPanel/ItemGroups0").GetComponent<GameStoreItemInfo>(); } }

		/// <summary>A saved game with this money and rifle stock; the level is quit and the shop opened.</summary>
		void OpenShop(int money, int rifleStock, bool win = false)
		{
			PlayerPrefs.SetInt("Money", money);
			// Groups are split by '|' and items by '/', and the third number of an item is its
			// stock; with rifleStock 30 the first item reads "0,2,30", which the tests later check
			// as StoreItemData[0][0][2] == 30.
			PlayerPrefs.SetString("StoreItemData", "0,2," + rifleStock + "/0,0,0/0,0,0|0,2,999/0,0,0|0,2,3/0,0,0|0,0,0/0,0,0");
			Start("Stage1");
			// A win ends the level through GameControl; otherwise the game is paused and quit.
			// Either path reaches the result page, where buttonTextures2 opens the shop.
			Run("frames 1", win ? "send GameControl levelEnd false" : "apppause true", win ? "frames 1" : "click quitTexture", "frames 1", "click buttonTextures2", "frames 1");
		}

		[Fact]
		public void ABuyWithEnoughMoneyAddsStockTakesThePriceAndMenuSavesAndReturnsToTheResultPage()
		{
			OpenShop(1000, 30);
			// Stock 30 of a cap shown as "/60", at 500 per batch of 10.
			Assert.Equal("30", Rifle.subItemArg1.text);
			Assert.Equal("/60", Rifle.subItemText3.text);
			Assert.Equal("500/10", Rifle.subItemArg2.text);
			Assert.Equal("1000", Find<GameStoreHandler>().board_money.text);

			Run("click GameStorePage/uiPanel/ItemGroups0/GS_Texture_Buy", "frames 1");
			// One batch: 30 + 10 = 40 in stock and 1000 - 500 = 500 money left.
			Assert.Equal("40", Rifle.subItemArg1.text);
			Assert.Equal("500", Find<GameStoreHandler>().board_money.text);

			// Stock and money are saved only here, when the menu button returns to the result
			// page.
			Run("click menuTexture", "frames 1");
			Assert.NotNull(GameObject.Find("GameResult/GameResultPage"));
			Assert.Null(GameObject.Find("GameStorePage/uiPanel"));
			Assert.Equal(500, PlayerPrefs.GetInt("Money"));
			Assert.StartsWith("0,2,40/", PlayerPrefs.GetString("StoreItemData"));
			Assert.DoesNotContain("Exception", Log);
		}

		[Fact]
		public void TooLittleMoneyShowsThePriceRedAndTheBuyIsRefused()
		{
			OpenShop(100, 30);
			Assert.Equal(Color.red, Rifle.subItemArg2.material.color);
			Run("click GameStorePage/uiPanel/ItemGroups0/GS_Texture_Buy", "frames 1");
			// 100 money is less than the 500 price, so stock and money keep their values and an
			// error sound is asked for.
			Assert.Equal(30, ConstInstance.StoreItemData[0][0][2]);
			Assert.Equal(100, ConstInstance.getPlayerMoney());
			Assert.Contains("PlayOtherSound Error", Log);
		}

		[Fact]
		public void AFullItemShowsNoPriceAndTheBuyIsRefused()
		{
			OpenShop(1000, 60);
			// At the cap of 60 no price is shown and the stock label turns blue.
			Assert.Equal(" --/-- ", Rifle.subItemArg2.text);
			Assert.Equal(Color.blue, Rifle.subItemArg1.material.color);
			Run("click GameStorePage/uiPanel/ItemGroups0/GS_Texture_Buy", "frames 1");
			Assert.Equal(60, ConstInstance.StoreItemData[0][0][2]);
			Assert.Equal(1000, ConstInstance.getPlayerMoney());
		}

		[Fact]
		public void ALastPartialBatchCostsItsShare()
		{
			OpenShop(1000, 55);
			// 55 of 60 leaves room for 5 of a batch of 10, so the price is 500 × 5 / 10 = 250;
			// after the buy the stock is 60 and the money 1000 - 250 = 750.
			Assert.Equal("250/10", Rifle.subItemArg2.text);
			Run("click GameStorePage/uiPanel/ItemGroups0/GS_Texture_Buy", "frames 1");
			Assert.Equal(60, ConstInstance.StoreItemData[0][0][2]);
			Assert.Equal(750, ConstInstance.getPlayerMoney());
		}

		[Fact]
		public void FreeBulletsAndTheGoldOfferEndUnpaidWithNothingGranted()
		{
			// With this static flag on, the free-bullet and gold offers go through the IAP confirm
			// dialog; finally turns it off again for later tests.
			ConstInstance.useVELNENO_IAP = true;
			try
			{
				OpenShop(100, 30);
				IAPConfirmHandler2 confirm = Find<IAPConfirmHandler2>();
				Run("click freeBulletTexture", "frames 1");
				Assert.True(confirm.viewObject.activeSelf);
				Assert.Equal("无限子弹", confirm.iap_Title.text);
				Run("click okTexture", "wait 2");
				Assert.False(confirm.viewObject.activeSelf);
				Assert.False(ConstInstance.playerInfo.freeBullet);

				// Money short: the row offers the smallest gold pack that covers it, which also ends unpaid.
				Run("click GameStorePage/uiPanel/ItemGroups0/GS_Texture_Buy", "frames 1");
				Assert.Equal(IAPData.Item_Idx_Gold1, Rifle.iapIdx);
				Run("click okTexture", "wait 2");
				Assert.Equal(100, ConstInstance.getPlayerMoney());
				Assert.Equal(30, ConstInstance.StoreItemData[0][0][2]);
				// One unpaid end for the free bullets and one for the gold pack.
				Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Log, "ends unpaid").Count);
			Assert.DoesNotContain("Exception", Log);
			}
			finally { ConstInstance.useVELNENO_IAP = false; }
		}

		[Fact]
		public void TheGamepadBuysForTheRowInFocusWhenTheFirstSlotIsEmpty()
		{
			// An empty first equipment slot (-1) makes the grenade row the first row.
			PlayerPrefs.SetString("Equipment", "-1,0,0,-1");
			OpenShop(1000, 30);
			Run("key X");
			Assert.Equal("4", Rifle.subItemArg1.text);		// the first row holds the grenades
			// Grenades cost 300: 1000 - 300 = 700, and the stock goes from 3 to 4.
			Assert.Equal(700, ConstInstance.getPlayerMoney());
		}

		[Fact]
		public void APaidFreeBulletsPurchaseDropsItsButtonAndTheGamepadStillMovesOverTheRows()
		{
			ConstInstance.useVELNENO_IAP = true;
			ConstInstance.useVELNENO_CMIAP = true;
			// A billing plugin whose purchases end paid; finally puts a fresh CmBillingAndroid
			// back so later tests do not inherit it.
			CmBillingAndroid.Instance = new PluginTests.PaidCm();
			try
			{
				OpenShop(1000, 30);
				Run("click freeBulletTexture", "frames 1", "click okTexture", "wait 2");
				Assert.True(ConstInstance.playerInfo.freeBullet);
				Assert.False(Find<GameStoreHandler>().freeBulletTexture.enabled);

				Run("key DownArrow", "key X");		// down to the grenade row, and buy
				// The grenade group is the third one in the saved string, so 3 in stock becomes 4.
				Assert.Equal(4, ConstInstance.StoreItemData[2][0][2]);
				Assert.Equal(700, ConstInstance.getPlayerMoney());
			}
			finally
			{
				ConstInstance.useVELNENO_CMIAP = false;
				CmBillingAndroid.Instance = new CmBillingAndroid();
			}
		}

		[Fact]
		public void NextLoadsTheNextLevel()
		{
			// Only the win path offers next, so OpenShop takes it here.
			OpenShop(1000, 30, true);
			Run("click nextTexture", "frames 1");
			Assert.Equal("Stage1", Application.loadedLevelName);
			// Going by this check, the level index moves from its first entry to (0, 1) while the
			// loaded scene name stays Stage1.
			Assert.Equal(new Vector2(0, 1), ConstInstance.getCurrentLevel());
		}
	}
}
