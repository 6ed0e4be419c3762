using UnityEngine;
using System.Collections;

/// <summary>
/// Weapon store screen: pauses its panels while a page is over them, and opens the IAP ask page (the
/// confirm page for a gold pack) when the money is short for the item chosen.
/// </summary>
[System.Serializable]
public class StoreMain : MonoBehaviour
{
	public MainItemInfo mainItemInfo;
	public IAPConfirmHandler2 iapConfirm;
	public Transform Sheet_Right;
	
	private bool isPause = false;
	private int iapIdx;
	
	public virtual void setPause(bool pause)
	{
		isPause = pause;
		if(mainItemInfo) mainItemInfo.setPause(isPause);
	}
	
	/// <summary>Back fades to the level the store was opened from, else to the main menu.</summary>
	public virtual void Update()
	{
		if(isPause || ConstInstance.isFadeLoadingLevel) return;
		if(Paladin.Util.Utility.onBack_check())
		{
			string backScene = ConstInstance.openStorefromGame ? ConstInstance.beforeSceneName : "MainMenu";
			ConstInstance.openStorefromGame = false;
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(backScene, 0.5f);
		}
	}
	
	/// <summary>
	/// Offers the gold pack that covers the shortfall for the item (tabIndex, itemIndex): its main
	/// item price when isMainItem, else its sub-item price.
	/// </summary>
	public virtual void openIapAskPage(int tabIndex, int itemIndex, bool isMainItem)
	{
		int price = isMainItem ? StoreItemSelect.getMainItemPrice(tabIndex, itemIndex) : StoreItemSelect.getSubItemPrice(tabIndex, itemIndex);
		int needMoney = price - ConstInstance.getPlayerMoney();
		if(Debug.isDebugBuild) Debug.Log("openIapAskPage tab " + tabIndex + ", item " + itemIndex + ", needMoney: " + needMoney);
		if(needMoney <= 0) return;
		iapIdx = IAPData.instance.getNeedMoneyIndex(needMoney);
		StartCoroutine(showIapAskPage());
	}
	
	/// <summary>
	/// Waits a frame, so that the panel that asked has finished its purchase and unpaused, then pauses
	/// the panels and shows the page.
	/// </summary>
	public virtual IEnumerator showIapAskPage()
	{
		yield return null;
		mainItemInfo.setPopupPause(true);
		iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
		StartCoroutine(iapConfirm.showPage(true, iapIdx - IAPData.Item_Idx_Gold1, iapIdx));
	}
	
	public virtual void onIAPConfirmResult(bool clickBuy)
	{
		iapConfirm.onIAPConfirmResult = null;
		if(clickBuy)
			StartCoroutine(doIAPPurchase());
		else
			mainItemInfo.setPopupPause(false);
	}
	
	public virtual IEnumerator doIAPPurchase()
	{
		yield return StartCoroutine(IAPData.instance.doItemPurchase(iapIdx));
		if(Debug.isDebugBuild) Debug.Log("StoreMain doIAPPurchase(), isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
		if(IAPData.instance.isPurchaseSucceeded())
		{
			IAPData.instance.PurchaseWork(iapIdx);
			((StoreItemSelect)Sheet_Right.GetComponent(typeof(StoreItemSelect))).updateMoney(0);
		}
		mainItemInfo.setPopupPause(false);
	}
}
