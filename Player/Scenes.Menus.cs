using UnityEngine;

namespace Player
{
	/// <summary>The menu scenes: weapon store, suggestion page, product store, VIP referral page, and the
	/// promotion page over the main menu.</summary>
	public static partial class Scenes
	{
		/// <summary>The weapon store: tabs and arrows over the item sheet (MainItemInfo), the stock panel
		/// (SubItemInfo), the money, and the IAP confirm page the store opens when money is short.</summary>
		[Scene("StoreMenu", 30)]
		static void StoreMenu()
		{
			AudioDynamicObject sound = MenuSound();
			IAPConfirmHandler2 iapConfirm = MenuIapConfirmPage(sound);
			StoreMain storeMain = Add<StoreMain>(Root("StoreMain"));
			GameObject sheet = Child(storeMain.gameObject, "Sheet_Right");
			StoreItemSelect select = Add<StoreItemSelect>(sheet);
			MainItemInfo main = Add<MainItemInfo>(Child(sheet, "MainItemInfo"));
			SubItemInfo sub = Add<SubItemInfo>(Child(sheet, "SubItemInfo"));

			storeMain.mainItemInfo = main;
			storeMain.iapConfirm = iapConfirm;
			storeMain.Sheet_Right = sheet.transform;
			select.storeMainScript = storeMain;
			select.mainItemInfo = main;
			select.subItemInfo = sub;
			select.playSoundScript = sound;
			select.moneyText = Text(sheet, "moneyText");
			main.Sheet_Right = sheet.transform;
			main.iapConfirm = iapConfirm;
			main.storeMain = storeMain;
			main.subItemInfo = sub;
			Fill(main, ("FixGUITextures", 1), ("RotateGUITextures", 7), ("RotateGUITexts", 3), ("TapTextures", 4), ("ArrowTextures", 2), ("newGUITextures", 4));
			sub.Sheet_Right = sheet.transform;
			sub.iapConfirm = iapConfirm;
			sub.storeMain = storeMain;
			Fill(sub);
		}

		/// <summary>The suggestion page before a level: the armour offered, the money and Continue.</summary>
		[Scene("SuggestPage", 31)]
		static void SuggestPage()
		{
			AudioDynamicObject sound = MenuSound();
			SuggestItems("SuggestPage", sound, MenuIapConfirmPage(sound));
		}

		/// <summary>A suggestion page (its scene's, or the level's after a death): a row an armour, the money and Continue.</summary>
		static SuggestItemHandler SuggestItems(string name, AudioDynamicObject sound, IAPConfirmHandler2 iapConfirm)
		{
			SuggestItemHandler handler = Add<SuggestItemHandler>(Root(name));
			handler.playSoundScript = sound;
			for (int id = 0; id < LevelData.ItemFullData[3].Length; id++)
			{
				SuggestItemInfo row = Add<SuggestItemInfo>(Child(handler.gameObject, "Armor" + id));
				row.isWeaponPage = false;
				row.mainItemType = 3;
				row.mainItemID = id;
				row.suggestItemHandler = handler;
				row.iapConfirm = iapConfirm;
				row.playSoundScript = sound;
				Fill(row);
			}
			return Fill(handler);
		}

		/// <summary>The product store: one blinking button a product (the gold packs and the free ammo).</summary>
		[Scene("ProductStore", 32)]
		static void ProductStore()
		{
			ProductMain main = Add<ProductMain>(Root("ProductMain"));
			main.playSoundScript = MenuSound();
			main.products = new ProductData[IAPData.Item_Idx_FreeGrenades + 1];
			for (int i = 0; i < main.products.Length; i++)
			{
				ProductData product = Add<ProductData>(Child(main.gameObject, "Product" + i));
				product.mainScript = main;
				product.itemIndex = i;
				product.buttonTexture = Texture(product.gameObject, "buttonTexture");
				Add<ColorAutoChange>(product.buttonTexture.gameObject);
				product.haveTexture = Texture(product.gameObject, "haveTexture");
				product.haveTexture.enabled = false;
				main.products[i] = product;
			}
		}

		/// <summary>The VIP referral page: the own ID, the KakaoLink invite and the recommender ID field.</summary>
		[Scene("VIPRKPage", 33)]
		static void VIPRKPage()
		{
			GameObject root = Root("VIPRKMain");
			VIPRKMain mainScript = Add<VIPRKMain>(root);
			mainScript.playSoundScript = MenuSound();
			VIPRKPage page = Add<VIPRKPage>(Child(root, "VIPRKPage"));
			page.mainScript = mainScript;
			mainScript.vipPage = page;
			page.loginGUISkin = new GUISkin();
			page.getGoldText = Text(page.gameObject, "getGoldText");
			page.getGoldText.text = "1,000";
			page.loginGoldText = Text(page.gameObject, "loginGoldText");
			page.loginGoldText.text = "1,000";
			// The referral page belongs to the Korean build, which invites through KakaoLink.
			ConstInstance.useKaKaoLink = true;
			page.loginGameObject = Child(page.gameObject, "loginGameObject");
			page.loginAreaTexture = Texture(page.loginGameObject, "loginAreaTexture");
			Fill(page);
		}

		/// <summary>The main menu's handler and the promotion page over it (called from MainMenu).</summary>
		static void MainMenuPages()
		{
			MainMenuHandler handler = Add<MainMenuHandler>(Root("MainMenu"));
			handler.playSoundScript = MenuSound();
			PromotionHandler promotion = Add<PromotionHandler>(Root("PromotionPage"));
			GameObject page = promotion.gameObject;
			promotion.buttonTextures = new GUITexture[] { Texture(page, "Later"), Texture(page, "Download2"), Texture(page, "DownloadZ") };
			handler.promotionPage = promotion;
		}

		/// <summary>A page's sound player.</summary>
		static AudioDynamicObject MenuSound()
		{
			GameObject go = Root("Sound");
			Add<AudioSource>(go);
			return Add<AudioDynamicObject>(go);
		}

		/// <summary>The IAP confirm page (hidden until shown): icon, title, info, cost, Cancel and OK.</summary>
		static IAPConfirmHandler2 MenuIapConfirmPage(AudioDynamicObject sound)
		{
			GameObject page = Root("IAPConfirmPage");
			IAPConfirmHandler2 confirm = Add<IAPConfirmHandler2>(page);
			confirm.playSoundScript = sound;
			GameObject view = Child(page, "viewObject");
			confirm.viewObject = view;
			confirm.iap_Icon = Texture(view, "iap_Icon");
			confirm.iap_Title = Text(view, "iap_Title");
			confirm.iap_Info = Text(view, "iap_Info");
			confirm.iap_Cost = Texture(view, "iap_Cost");
			confirm.exitTexture = Texture(view, "exitTexture");
			confirm.okTexture = Texture(view, "okTexture");
			confirm.text_phone = Child(view, "text_phone");
			view.SetActive(false);
			return confirm;
		}
	}
}
