/*
 * Drives the store's sub-item panel: it shows the count, limit and price of the item selected in
 * the StoreItemSelect found on Sheet_Right, and it handles the panel's buy button. Update redraws
 * only when doUpdateItemInfo is set, then polls the button. A click runs OnButtonBuyBullet, which
 * may first run an in-app purchase, with or without the IAPConfirmHandler2 page, before
 * updatePurchase. While a purchase is pending, isPause (mirrored to storeMain) blocks Update.
 * Start must run before Update, because it creates subButton and fetches storeItemSelect.
 */
using UnityEngine;
using System;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

[Serializable]
public class SubItemInfo : MonoBehaviour {
	public Transform Sheet_Right;
	public GUITexture subItemTexture;
	public GUIText subItemText1;
	public GUIText subItemText2;
	public GUIText subItemText3;
	public GUIText subItemArg1;
	public GUIText subItemArg2;
	public GUITexture subButtonTexture;
	public GUITexture subItemTexture2;
	/// <summary>
	/// Indexed by tab index in non-English builds; tabs 0 and 1 share font_store01, and a tab index
	/// above 3 is out of range.
	/// </summary>
	String[] subItemTextureName = {"font_store01", "font_store01", "font_store02", "font_store03"};
	CustomButton subButton;
	StoreItemSelect storeItemSelect;
	String[] itemInfo;
	bool doUpdateItemInfo;
	bool showItem = true;
	bool isPause;
	
	public IAPConfirmHandler2 iapConfirm;
	public int iapIdx;
	public StoreMain storeMain;
	
	public virtual void Start(){
		subButton = new CustomButton(subButtonTexture);
		storeItemSelect = (StoreItemSelect)Sheet_Right.GetComponent(typeof(StoreItemSelect));
		doUpdateItemInfo = true;
	}
	
	public virtual void showItemInfo(bool isShow){
		// The per-child enable loop runs only when the state changes; the locale overrides below
		// run on every call, so the first refresh sets them too.
		if (showItem != isShow){
			showItem = isShow;
			foreach (Transform tr in transform){
				if (tr.guiText){
					tr.guiText.enabled = showItem;
				}
				if (tr.guiTexture){
					tr.guiTexture.enabled = showItem;
				}
			}
		}
		subItemText1.enabled = ConstInstance.buildLocal == Local.en_US && showItem;
		subItemText2.enabled = ConstInstance.buildLocal == Local.en_US && showItem;
		subItemTexture2.enabled = ConstInstance.buildLocal != Local.en_US && showItem;
	}
	
	public virtual void UpdateItemInfo(){
		// Tab 1, or an item status of 0, hides the panel; the dirty flag is still cleared at the
		// end.
		if (storeItemSelect.getItemStatus() == 0 || storeItemSelect.getTabIndex() == 1) showItemInfo(false);
		else {
			showItemInfo(true);
			itemInfo = storeItemSelect.getItemInfo();
			subItemTexture.texture = (Texture2D)Resources.Load("GUI/" + itemInfo[LevelData.ITEM_SUBITEM_TEXTURE], typeof(Texture2D));
			if (ConstInstance.buildLocal == Local.en_US){
				subItemText1.text = itemInfo[LevelData.ITEM_SUBITEM_TEXT1];
				subItemText2.text = itemInfo[LevelData.ITEM_SUBITEM_TEXT2];
			}else subItemTexture2.texture = (Texture2D)Resources.Load(subItemTextureName[storeItemSelect.getTabIndex()], typeof(Texture2D));
			subItemArg1.text = "" + storeItemSelect.getItemCount();
			// These tests compare strings: a count of 0 shows red, a count whose text equals the
			// limit text shows blue, and any other count shows white.
			if (subItemArg1.text == "0") subItemArg1.material.color = Color.red;
			else if (subItemArg1.text == itemInfo[LevelData.ITEM_SUBITEM_LIMIT]) subItemArg1.material.color = Color.blue;
			else subItemArg1.material.color = Color.white;
			// Places the "/limit" label just right of the count: rect.x 100 and width 24 give x
			// 124. This must follow setting the count text, because the count's width depends on
			// it.
			Rect rect = subItemArg1.GetScreenRect();
			subItemText3.text = "/" + itemInfo[LevelData.ITEM_SUBITEM_LIMIT];
			float px = rect.x + rect.width;
			Vector2 text3Offset = subItemText3.pixelOffset;
			text3Offset.x = px;
			subItemText3.pixelOffset = text3Offset;
			
			// A price of 500 with a buy count of 30 shows "500/30", or "500" on tab 3. A full item
			// shows " --/-- ", or " --" on tab 3.
			subItemArg2.text = !isFull() ? ""+storeItemSelect.getSubItemPrice() + (storeItemSelect.getTabIndex() != 3 ? "/" + itemInfo[LevelData.ITEM_SUBITEM_BUYCOUNT] : "") : " --" + (storeItemSelect.getTabIndex() != 3 ? "/-- " : "");
			if (needMoneyIAP()){
				subItemArg2.material.color = Color.red;
			}else subItemArg2.material.color = Color.white;
			// Aligns the price with the count's x offset so the two values form one column.
			float x = subItemArg1.pixelOffset.x;
			Vector2 arg2Offset = subItemArg2.pixelOffset;
			arg2Offset.x = x;
			subItemArg2.pixelOffset = arg2Offset;
		}
		doUpdateItemInfo = false;
	}
	
	public virtual void Update(){
		if (isPause) return;
		if (doUpdateItemInfo) UpdateItemInfo();
		if (Utility.onButtonFocused_check(subButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
			if (storeItemSelect != null) storeItemSelect.UISetBuyBulletFocused();
			if (Utility.onButtonClicked_check(subButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)){
				OnButtonBuyBullet();
			}
		}
	}
	
	public virtual void setPause(bool pause){
		isPause = pause;
		if (storeMain) storeMain.setPause(isPause);
	}
	
	public virtual void OnButtonBuyBullet(){
		if (Debug.isDebugBuild) Debug.Log ("OnButtonBuyBullet");
		setPause(true);
		if (ConstInstance.useVELNENO_IAP){
			// A price of 1200 with 800 money gives 400. A purchase starts only when checkSubItem
			// reports 2 and the gap is positive; otherwise the buy goes straight to
			// updatePurchase.
			int needMoney = storeItemSelect.getSubItemPrice() - ConstInstance.getPlayerMoney();
			if (Debug.isDebugBuild) Debug.Log("OnButtonBuyBullet needMoney: " + needMoney);
			if (needMoneyIAP() && needMoney > 0){
				iapIdx = IAPData.instance.getNeedMoneyIndex(needMoney);
				if(ConstInstance.showIAPCost){
					showIAPConfirm(true);
					// Passes both the index relative to Item_Idx_Gold1 and the absolute index.
					StartCoroutine(iapConfirm.showPage(true, iapIdx - IAPData.Item_Idx_Gold1, iapIdx));
				}else{
					StartCoroutine(doIAPPurchase());
				}
			}else{
				updatePurchase();
			}
		}else{
			updatePurchase();
		}
	}
	
	public virtual void showIAPConfirm(bool isShow){
		// The callback is bound only while the page is open and is cleared on the first result.
		if (isShow) iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
		else iapConfirm.onIAPConfirmResult = null;
	}
	
	public virtual void onIAPConfirmResult(bool clickBuy){
		showIAPConfirm(false);
		if (clickBuy) StartCoroutine(doIAPPurchase());
		else setPause(false);
	}
	
	public virtual IEnumerator doIAPPurchase(){
		yield return StartCoroutine(IAPData.instance.doItemPurchase(iapIdx));
		if (Debug.isDebugBuild) Debug.Log("doIAPPurchase(), isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
		// A failed purchase unpauses and returns without calling buySubItem.
		if (IAPData.instance.isPurchaseSucceeded()){
			IAPData.instance.PurchaseWork(iapIdx);
		}else{
			setPause(false);
			yield break;
		}
		updatePurchase();
	}
	
	public virtual void updatePurchase(){
		// Result 0 schedules a redraw, 1 plays sound 1, and 2 plays sound 1 and also opens the IAP
		// ask page for this tab and item. Any result then unpauses.
		int result = storeItemSelect.buySubItem();
		if (result == 0) doUpdateItemInfo = true;
		else if (result == 1) storeItemSelect.PlaySound(1);
		else if (result == 2){
			storeItemSelect.PlaySound(1);
			StoreMain storeMainScript = storeItemSelect.getStoreMainScript();
			storeMainScript.openIapAskPage(storeItemSelect.getTabIndex(), storeItemSelect.getItemSelectIndex(), false);
		}
		setPause(false);
	}
	
	public virtual bool needMoneyIAP(){
		return storeItemSelect.checkSubItem() == 2;
	}
	
	public virtual bool isFull(){
		return storeItemSelect.checkSubItem() == 1;
	}
}
