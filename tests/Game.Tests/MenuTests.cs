/*
 * Runs the menu scenes through the harness: the store's gun, ammo and caption views, the
 * suggestion page, the product store, the referral page and the promotion page. Each test seeds
 * Money or other PlayerPrefs first, starts a scene, then drives it with clicks and keys. It checks
 * the money, the store item table in ConstInstance and the texts on screen. The in-app purchases
 * tried here end unpaid and grant nothing.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The menu scenes (J5 to J9), run as the Player runs them.</summary>
	public class MenuTests : SceneTest
	{
		const string Store = "StoreMain/Sheet_Right/";

		/// <summary>
		/// One row of StoreItemData by item type and id. The tests read column 1 as the count that
		/// buying raises and column 2 as the ammo.
		/// </summary>
		static int[] Item(int type, int id) { return ConstInstance.StoreItemData[type][id]; }

		void StartStore(int money)
		{
			PlayerPrefs.SetInt("Money", money);
			Start("StoreMenu");
		}

		[Fact]
		public void StoreArrowsStepToAGunAndBuyingItTakesItsPriceAndGivesItsStock()
		{
			StartStore(50000);
			// One arrow step goes from the starting gun to the next one, shown with its name and a
			// cost of 12000.
			Run("click ArrowTextures1");
			MainItemInfo main = Find<MainItemInfo>();
			Assert.Equal("SVD", main.RotateGUITexts[0].text);
			Assert.Equal("COST:12000", main.RotateGUITexts[1].text);

			Run("click BuyTexture");
			// 12000 taken from 50000 leaves 38000, shown on screen and saved to Money at once.
			Assert.Equal(38000, ConstInstance.getPlayerMoney());
			Assert.Equal(1, Item(0, 1)[1]);
			Assert.Equal("40/80", main.RotateGUITexts[2].text);
			Assert.Equal("40", Find<SubItemInfo>().subItemArg1.text);
			Assert.Equal("38000", Find<StoreItemSelect>().moneyText.text);
			Assert.Equal(38000, PlayerPrefs.GetInt("Money"));
		}

		[Fact]
		public void AGunIsRefusedWhenMoneyIsShortAndTheGoldOfferEndsUnpaid()
		{
			StartStore(5000);
			// 5000 is short of 12000, so the buy opens the gold offer instead; three frames let it
			// appear.
			Run("click ArrowTextures1", "click BuyTexture", "frames 3");
			IAPConfirmHandler2 confirm = Find<IAPConfirmHandler2>();
			Assert.True(confirm.viewObject.activeSelf);
			Assert.Equal(0, Item(0, 1)[1]);

			Run("click okTexture", "wait 2");
			Assert.Contains("gold_30000 ends unpaid", Log);
			Assert.False(confirm.viewObject.activeSelf);
			Assert.Equal(5000, ConstInstance.getPlayerMoney());
			Assert.Equal(0, Item(0, 1)[1]);
		}

		[Fact]
		public void InAnotherLanguageTheStoreShowsTheCaptionImageInPlaceOfTheEnglishTexts()
		{
			// With zh_TW set before the scene starts, the store hides its two English texts and
			// shows the caption texture.
			ConstInstance.buildLocal = Local.zh_TW;
			StartStore(1000);
			Run("frames 1");
			SubItemInfo sub = Find<SubItemInfo>();
			Assert.False(sub.subItemText1.enabled);
			Assert.False(sub.subItemText2.enabled);
			Assert.True(sub.subItemTexture2.enabled);
			Assert.Equal("font_store01", sub.subItemTexture2.texture.name);
		}

		/// <summary>The first level (the harness starts at the campaign's first level), with this money.</summary>
		void StartLevel(int money)
		{
			PlayerPrefs.SetInt("Money", money);
			Start("Stage1");
		}

		[Fact]
		public void EquippingMovesTheEquippedMarkAndBackReturnsToTheLevelTheStoreWasOpenedFrom()
		{
			StartLevel(50000);
			// A win, then buttonTextures1 on the result page, opens the store from the level; that
			// sets where Back returns to.
			Run("send GameControl levelEnd false", "wait 1", "click buttonTextures1", "wait 2");
			Assert.Equal("StoreMenu", Application.loadedLevelName);
			// The first buy raises column 1 to 1 and the second to 2, and the gun becomes the one
			// equipped in slot 0, which turns the buy button off.
			Run("click ArrowTextures1", "click BuyTexture", "click BuyTexture");
			Assert.Equal(2, Item(0, 1)[1]);
			Assert.Equal(1, Item(0, 0)[1]);
			Assert.Equal(1, ConstInstance.playerInfo.EquipmentIndex[0]);
			Assert.False(Find<MainItemInfo>().BuyTexture.enabled);

			// Escape acts as Back, returning to the level the store was opened from.
			Run("key Escape", "wait 2");
			Assert.Equal("Stage1", Application.loadedLevelName);
			Assert.False(ConstInstance.openStorefromGame);
		}

		[Fact]
		public void AmmoIsBoughtUntilItsLimitThenRefused()
		{
			StartStore(10000);
			// Three buys take the first gun's ammo from 30 to 60 for 1500 in all, leaving 8500 of
			// 10000.
			Run("click subButtonTexture", "click subButtonTexture", "click subButtonTexture");
			Assert.Equal(60, Item(0, 0)[2]);
			Assert.Equal(8500, ConstInstance.getPlayerMoney());

			Run("click subButtonTexture");
			Assert.Equal(60, Item(0, 0)[2]);
			Assert.Equal(8500, ConstInstance.getPlayerMoney());
			// At the limit the ammo count text shows dashes instead of numbers.
			Assert.Equal(" --/-- ", Find<SubItemInfo>().subItemArg2.text);
		}

		[Fact]
		public void AmmoShortOfMoneyOpensTheGoldOffer()
		{
			StartStore(100);
			// 100 cannot pay for ammo, so the gold offer opens while the ammo and the money stay
			// as they were.
			Run("click subButtonTexture", "frames 3");
			Assert.True(Find<IAPConfirmHandler2>().viewObject.activeSelf);
			Assert.Equal(30, Item(0, 0)[2]);
			Assert.Equal(100, ConstInstance.getPlayerMoney());
		}

		[Fact]
		public void SuggestPageBuysAndEquipsArmourThenGoesOnToTheLevel()
		{
			PlayerPrefs.SetInt("Money", 5000);
			Start("SuggestPage");
			// Armor1 is refused with 5000, and nothing is spent.
			Run("click SuggestPage/Armor1/buyButtonTexture");
			Assert.Equal(0, Item(3, 1)[1]);
			Assert.Equal(5000, ConstInstance.getPlayerMoney());

			// Armor0 costs 3000, is added to the stock and is equipped in slot 3.
			Run("click SuggestPage/Armor0/buyButtonTexture");
			Assert.Equal(2000, ConstInstance.getPlayerMoney());
			Assert.Equal(2, Item(3, 0)[1]);
			Assert.Equal(0, ConstInstance.playerInfo.EquipmentIndex[3]);
			Assert.Equal("2000", Find<SuggestItemHandler>().moneyText.text);

			Run("click continueTexture", "wait 1");
			// Continue loads the first campaign level, named by mainLevelName[0][0].
			Assert.Contains("Application.LoadLevel(" + ConstInstance.mainLevelName[0][0] + ")", Log);
		}

		[Fact]
		public void ProductButtonsBlinkAChoiceEndsUnpaidWhileOwnedOnesAreDimmedAndBackReturnsToTheLevel()
		{
			// One character per product; the fifth is 1, so product 4 starts owned.
			PlayerPrefs.SetString("IAPStatus", "00001");
			StartLevel(0);
			// The route to the product store runs from the pause page's quit, through the result
			// page's third button, to the free bullet button.
			Run("frames 1", "apppause true", "click quitTexture", "frames 1", "click buttonTextures2", "frames 1", "click freeBulletTexture", "wait 2");
			Assert.Equal("ProductStore", Application.loadedLevelName);
			ProductData[] products = Find<ProductMain>().products;
			Color before = products[0].buttonTexture.color;
			Run("wait 0.5");
			// Half a second later the button colour has changed, which is the blink.
			Assert.NotEqual(before, products[0].buttonTexture.color);
			Assert.True(products[4].isHave);
			Assert.True(products[4].haveTexture.enabled);

			// Clicking an owned product starts no purchase.
			Run("click ProductMain/Product4/buttonTexture");
			Assert.DoesNotContain("doItemPurchase", Log);
			Run("click ProductMain/Product1/buttonTexture", "wait 2");
			Assert.Contains("doItemPurchase(1) gold_60000 ends unpaid", Log);
			Assert.False(IAPData.instance.isPurchaseSucceeded());
			Assert.False(products[1].isHave);

			Run("key Escape", "wait 2");
			Assert.Equal("Stage1", Application.loadedLevelName);
		}

		[Fact]
		public void ReferralPageInvitesThroughKakaoLinkAndSendsATypedRecommenderID()
		{
			Start("VIPRKPage");
			Assert.Equal(ConstInstance.userIDBBS, Find<VIPRKPage>().idText.text);
			Run("click VIPRKMain/VIPRKPage/kakaoTexture");
			Assert.Contains("[KakaoLink] sendAppData", Log);
			Assert.Contains(ConstInstance.userIDBBS + "를", Log);

			// Typed keys build the ID in lower case, and Alpha keys give digits: A then Alpha7
			// gives a7.
			Run("key A", "key Alpha7", "key Return");
			Assert.Contains("connectToVIPRKLogin, recommender ID: a7", Log);
		}

		[Fact]
		public void ReferralPageRefusesAnEmptyAndTheOwnID()
		{
			Start("VIPRKPage");
			Run("key Return");
			// Digits are typed with their Alpha keys and letters with their own keys.
			foreach (char c in ConstInstance.userIDBBS)
				Run("key " + (char.IsDigit(c) ? "Alpha" + c : c.ToString()));
			Run("key Return");
			Assert.Equal(ConstInstance.userIDBBS, Find<VIPRKPage>().inputLoginText);
			Assert.DoesNotContain("connectToVIPRKLogin", Log);
			// Return with nothing typed and Return with the own ID are both refused, and each
			// refusal plays the Back sound once.
			Assert.Equal(2, Log.Split("PlaySound Back").Length - 1);
		}

		[Theory]
		[InlineData("Later", 0, null)]
		[InlineData("Download2", 1, "market://details?id=com.example.shooter2")]
		[InlineData("DownloadZ", 1, "market://details?id=com.example.shooterzombie")]
		public void PromotionPageRecordsTheChoiceThenUnpausesTheMenuAndGoes(string button, int downloaded, string url)
		{
			// Later records 0 and each download button records 1 and opens its store page; every
			// choice unpauses the main menu and closes the page.
			Start("MainMenu");
			Run("click PromotionPage/" + button, "frames 1");
			Assert.Equal(downloaded, PlayerPrefs.GetInt("ReceivedPromotion", -1));
			if (url != null) Assert.Contains("OpenURL " + url, Log);
			Assert.Contains("MainMenuHandler setPause False", Log);
			Assert.Null(GameObject.Find("PromotionPage"));
		}
	}
}
