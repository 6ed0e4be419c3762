using UnityEngine;
using System.Collections;

/// <summary>
/// The in-app products: their ids, names, prices and owned state, the purchase that the pages start
/// (doItemPurchase, then isPurchaseSucceeded) and what a bought product gives (PurchaseWork). The billing
/// listeners report owned products and prices back through setItemStatus and setItemPrice.
/// </summary>
public class IAPData {
	// Gold1..Gold3 must stay consecutive: the confirm pages take their frame as iapIdx - Item_Idx_Gold1.
	public const int Item_Idx_Gold1 = 0;
	public const int Item_Idx_Gold2 = 1;
	public const int Item_Idx_Gold3 = 2;
	/// <summary>The one-time gold pack the product store offers first.</summary>
	public const int Item_Idx_Gold4 = 3;
	public const int Item_Idx_FreeBullets = 4;
	public const int Item_Idx_FreeGrenades = 5;
	// One unlock product per stage, in the stage order of ConstInstance.mainLevelName.
	public const int Item_VELNENO_UnlockCampaign1 = 6;
	public const int Item_VELNENO_UnlockCampaign2 = 7;
	public const int Item_VELNENO_UnlockCampaign3 = 8;
	public const int Item_VELNENO_UnlockSurvival1 = 9;
	public const int Item_VELNENO_UnlockSurvival2 = 10;
	public const int Item_VELNENO_UnlockSurvival3 = 11;
	public const int Item_VELNENO_UnlockMiniGame1 = 12;
	public const int Item_VELNENO_UnlockMiniGame2 = 13;
	
	public static string[] ItemName = {
		"30,000 Gold", "60,000 Gold", "100,000 Gold", "Gold Starter Pack",
		"Free Bullets", "Free Grenades",
		"Unlock Downtown", "Unlock Harbor", "Unlock Desert Base",
		"Survival Downtown", "Survival Harbor", "Survival Desert Base",
		"Mini Game Bottle Shot", "Mini Game Target Rush",
	};
	
	/// <summary>The store's product ids, by item index.</summary>
	public static string[] ProductID = {
		"gold_30000", "gold_60000", "gold_100000", "gold_starter",
		"free_bullets", "free_grenades",
		"unlock_campaign_1", "unlock_campaign_2", "unlock_campaign_3",
		"unlock_survival_1", "unlock_survival_2", "unlock_survival_3",
		"unlock_minigame_1", "unlock_minigame_2",
	};
	
	/// <summary>Gold given by the gold packs Gold1..Gold4.</summary>
	public static int[] GoldAmount = { 30000, 60000, 100000, 50000 };
	
	// Made after the tables above, which its fields are sized by.
	public static IAPData instance = new IAPData();
	
	/// <summary>Prices as the store reports them; empty until a billing listener sets them.</summary>
	public string[] ItemPrice = new string[ItemName.Length];
	bool[] itemStatus = new bool[ItemName.Length];
	bool purchaseSucceeded = false;
	
	/// <summary>Gold packs can be bought again and again; every other product is owned once.</summary>
	public static bool isConsumable(int idx) {
		return idx >= Item_Idx_Gold1 && idx <= Item_Idx_Gold3;
	}
	
	public static int getItemIndex(string productId) {
		return System.Array.IndexOf(ProductID, productId);
	}
	
	public bool getItemStatus(int idx) {
		return itemStatus[idx];
	}
	
	public void setItemStatus(string productId, bool status) {
		setItemStatus(productId, status, false);
	}
	
	/// <summary>
	/// Marks a product owned or not. An owned product restored from the store's inventory gives again
	/// what it gives (an unlock, the free ammo), except a gold pack, which was credited when it was bought.
	/// </summary>
	public void setItemStatus(string productId, bool status, bool isRestore) {
		int idx = getItemIndex(productId);
		if (idx < 0) {
			if (Debug.isDebugBuild) Debug.LogWarning("IAPData setItemStatus: unknown product " + productId);
			return;
		}
		itemStatus[idx] = status;
		if (isRestore && status && !isConsumable(idx)) PurchaseWork(idx);
	}
	
	public void setItemPrice(string productId, string price) {
		int idx = getItemIndex(productId);
		if (idx >= 0) ItemPrice[idx] = price;
	}
	
	/// <summary>The smallest gold pack that covers the money missing; the largest when none does.</summary>
	public int getNeedMoneyIndex(int needMoney) {
		for (int i = Item_Idx_Gold1; i <= Item_Idx_Gold3; i++) {
			if (GoldAmount[i - Item_Idx_Gold1] >= needMoney) return i;
		}
		return Item_Idx_Gold3;
	}
	
	public bool isPurchaseSucceeded() {
		return purchaseSucceeded;
	}
	
	/// <summary>
	/// Buys the product through the billing manager that ConstInstance switches on; the page waits on
	/// this coroutine, then reads isPurchaseSucceeded. Nothing is paid until a billing manager answers so.
	/// </summary>
	public IEnumerator doItemPurchase(int idx) {
		purchaseSucceeded = false;
		string productId = ProductID[idx];
		if (Debug.isDebugBuild) Debug.Log("IAPData doItemPurchase(" + idx + ") " + productId);
		MyIABAndroidEventHandler iabAndroid = null;
		if (ConstInstance.useVELNENO_CMIAP && CMBillingAndroidManager.Instance) {
			CMBillingAndroidManager cm = CMBillingAndroidManager.Instance;
			yield return cm.StartCoroutine(cm.Billing(productId, isConsumable(idx)));
			purchaseSucceeded = cm.isPurchaseSucceeded;
		} else if (ConstInstance.useVELNENO_CTIAP && CTBillingAndroidManager.Instance) {
			CTBillingAndroidManager ct = CTBillingAndroidManager.Instance;
			yield return ct.StartCoroutine(ct.Billing(productId));
			purchaseSucceeded = ct.isPurchaseSucceeded;
		} else if (ConstInstance.useVELNENO_CUIAP && CUBillingAndroidManager.Instance) {
			CUBillingAndroidManager cu = CUBillingAndroidManager.Instance;
			if (!cu.isBillingSupported) yield return cu.StartCoroutine(cu.IABInit());
			yield return cu.StartCoroutine(cu.Billing(productId, ItemName[idx], ItemPrice[idx]));
			purchaseSucceeded = cu.isBillingSupported && cu.isPurchaseSucceeded;
		} else if (ConstInstance.useVELNENO_UnionIAP && UnionBillingAndroidManager.Instance) {
			UnionBillingAndroidManager union = UnionBillingAndroidManager.Instance;
			if (!union.isBillingSupported) yield return union.StartCoroutine(union.IABInit());
			yield return union.StartCoroutine(union.Billing(productId));
			purchaseSucceeded = union.isBillingSupported && union.isPurchaseSucceeded;
		} else if (ConstInstance.useAndroidIAB && MyGoogleIABEventListener.Instance) {
			MyGoogleIABEventListener google = MyGoogleIABEventListener.Instance;
			yield return google.StartCoroutine(google.purchaseProduct(productId, true));
			purchaseSucceeded = google.isBillingSupported && google.isPurchaseSucceeded;
			// A gold pack is consumed at once, so that it can be bought again.
			if (purchaseSucceeded && isConsumable(idx)) yield return google.StartCoroutine(google.consumeProduct(productId, true));
		} else if (ConstInstance.useAndroidIAB && (iabAndroid = Object.FindObjectOfType(typeof(MyIABAndroidEventHandler)) as MyIABAndroidEventHandler) != null) {
			yield return iabAndroid.StartCoroutine(iabAndroid.purchaseProduct(productId, true));
			purchaseSucceeded = iabAndroid.isPurchaseSucceeded;
		} else {
			if (Debug.isDebugBuild) Debug.Log("IAPData doItemPurchase: no billing manager, not bought");
		}
		if (Debug.isDebugBuild) Debug.Log("IAPData doItemPurchase(" + idx + ") " + productId + " ends " + (purchaseSucceeded ? "paid" : "unpaid"));
	}
	
	/// <summary>Gives what a bought product gives, marks it owned and saves.</summary>
	public void PurchaseWork(int idx) {
		if (Debug.isDebugBuild) Debug.Log("IAPData PurchaseWork(" + idx + ") " + ProductID[idx]);
		if (!isConsumable(idx)) itemStatus[idx] = true;
		if (idx >= Item_Idx_Gold1 && idx <= Item_Idx_Gold4) {
			ConstInstance.setPlayerMoney(GoldAmount[idx - Item_Idx_Gold1]);
		} else if (idx == Item_Idx_FreeBullets) {
			ConstInstance.playerInfo.freeBullet = true;
			ConstInstance.playerInfo.updateFreeBullet();
		} else if (idx == Item_Idx_FreeGrenades) {
			ConstInstance.playerInfo.freeGrenade = true;
			ConstInstance.playerInfo.updateFreeGrenade();
		} else if (idx >= Item_VELNENO_UnlockCampaign1 && idx < Item_VELNENO_UnlockSurvival1) {
			ConstInstance.MainLevelData[(int)MainLevelDataType.Campaign][idx - Item_VELNENO_UnlockCampaign1] = ConstInstance.LEVELS_PER_STAGE;
		} else if (idx >= Item_VELNENO_UnlockSurvival1 && idx < Item_VELNENO_UnlockMiniGame1) {
			ConstInstance.MainLevelData[(int)MainLevelDataType.Survival][idx - Item_VELNENO_UnlockSurvival1] = 1;
		} else {
			ConstInstance.MainLevelData[(int)MainLevelDataType.Unlock][idx - Item_VELNENO_UnlockMiniGame1] = 1;
		}
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.storeData(StoreDataType.Equipments, true);
		ConstInstance.writeFile();
	}
	
	/// <summary>The owned products as "0"/"1" characters by index, as saved in PlayerPrefs.</summary>
	public string getStatusString() {
		string s = string.Empty;
		for (int i = 0; i < itemStatus.Length; i++) s += itemStatus[i] ? "1" : "0";
		return s;
	}
	
	public void setStatusString(string s) {
		for (int i = 0; i < itemStatus.Length && i < s.Length; i++) itemStatus[i] = s[i] == '1';
	}
}
