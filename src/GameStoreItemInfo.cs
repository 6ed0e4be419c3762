/*
 * Drives one store slot: it shows an item's picture, the owned count against its limit and the
 * price, and buys one unit when the slot's button is clicked. Update redraws the slot whenever
 * doUpdateItemInfo is set, then polls the button: focus is reported to the parent store handler
 * and a click starts OnButtonBuyBullet. A purchase pauses this slot and the store handler and may
 * go through an in-app purchase, with or without a confirm page whose callback is wired by
 * showIAPConfirm. It then ends in updatePurchase, which charges money, refreshes the money display
 * and unpauses.
 */
using UnityEngine;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

//========================================================================
//  Class   -> GameStoreItemInfo
//  content -> 設定商店內容
//========================================================================
[System.Serializable]
public class GameStoreItemInfo : MonoBehaviour {
	/// <summary>
	/// Caption textures for non-English builds, indexed by mainItemType, so types 0 to 3 each have
	/// an entry.
	/// </summary>
	private string[] subItemTextureName = {"font_store01","font_store01","font_store02","font_store03"};
	private CustomButton subButton;
	private StoreItemSelect storeItemSelect;
	private string[] itemInfo;
	
	/// <summary>
	/// Set after a successful buy so the next Update redraws the slot; UpdateItemInfo clears it.
	/// </summary>
	private bool doUpdateItemInfo = false;
	/// <summary>
	/// Current visibility, kept so showItemInfo can skip passes over the children when nothing
	/// changes.
	/// </summary>
	private bool showItem = true;

	/// <summary>
	/// A mainItemID of -1 marks an empty slot, which UpdateItemInfo hides instead of filling.
	/// </summary>
	public int mainItemType = -1;
	public int mainItemID = -1;
	public GUITexture mainItemTexture;
	public GUIText subItemText1;
	public GUIText subItemText2;
	public GUIText subItemText3;
	public GUIText subItemArg1;
	public GUIText subItemArg2;
	public GUITexture subButtonTexture;
	public GUITexture subItemTexture;
	
	private InputControl playSoundScript;
	
	private GameStoreHandler storeHandler;
	/// <summary>
	/// While true, Update neither redraws nor polls the button, so no second purchase can start
	/// while one is running.
	/// </summary>
	private bool isPause = false;

	public IAPConfirmHandler2 iapConfirm;
	/// <summary>
	/// In-app purchase item chosen to cover the money shortfall; doIAPPurchase and the confirm page
	/// both use it.
	/// </summary>
	public int iapIdx;

	void Start() {
		subButton = new CustomButton(subButtonTexture);
		
		GameObject player = GameObject.FindWithTag("Player");
		playSoundScript = player.GetComponentInChildren(typeof(InputControl)) as InputControl;
		
		if (playSoundScript == null && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!");
		
		subItemText1.enabled = ( ConstInstance.buildLocal == Local.en_US );
		subItemText2.enabled = ( ConstInstance.buildLocal == Local.en_US );
		subItemTexture.enabled = !( ConstInstance.buildLocal == Local.en_US );
		
		// The store handler is looked up on the root only if not already set; it may stay null,
		// and every later use checks for that.
		if ( storeHandler == null ) {
			storeHandler = transform.root.GetComponent("GameStoreHandler") as GameStoreHandler;
			if (Debug.isDebugBuild) Debug.Log (" ***storeHandler:" + storeHandler);
		}
	}

	public void PlaySound(int idx) {
		if (playSoundScript != null) playSoundScript.PlayOtherSound( idx );
	}

	public void showItemInfo( bool isShow ) {
		if (showItem == isShow) {
			return;
		}
		showItem = isShow;
		
		
		foreach( Transform child in transform) {
         		if (child.guiText) {
         			child.guiText.enabled = showItem;
         		}
         		
         		if (child.guiTexture) {
         			child.guiTexture.enabled = showItem;
         		}
         	}
		// The loop above enables every child; the captions follow the language, as in Start.
		subItemText1.enabled = ( ConstInstance.buildLocal == Local.en_US ) && showItem;
		subItemText2.enabled = ( ConstInstance.buildLocal == Local.en_US ) && showItem;
		subItemTexture.enabled = !( ConstInstance.buildLocal == Local.en_US ) && showItem;
	}

	public void UpdateItemInfo() {
		
		if( mainItemID == -1 )  {
			showItemInfo( false );
			doUpdateItemInfo = false;
			return;
		}
		showItemInfo(true);
		
		
		// itemInfo is a string array indexed by LevelData constants; the texture, captions, limit
		// and buy count below all come from it.
		itemInfo = StoreItemSelect.getItemInfo( mainItemType, mainItemID );
		
		mainItemTexture.texture = Resources.Load("GUI/"+itemInfo[ LevelData.ITEM_MINI_TEXTURE ], typeof(Texture2D) ) as Texture2D;
		
		if( ConstInstance.buildLocal == Local.en_US ) {
			subItemText1.text = itemInfo[ LevelData.ITEM_SUBITEM_TEXT1 ];
			subItemText2.text = itemInfo[ LevelData.ITEM_SUBITEM_TEXT2 ];
		} else {
			subItemTexture.texture = Resources.Load( subItemTextureName[mainItemType], typeof(Texture2D) ) as Texture2D;
		}
		
		// The count is compared as text: red at "0", blue when it equals the limit string (for
		// example 5 of limit 5), otherwise white.
		subItemArg1.text = "" + StoreItemSelect.getItemCount( mainItemType, mainItemID);
		if( subItemArg1.text == "0" )
			subItemArg1.material.color = Color.red;
		else if( subItemArg1.text == itemInfo[ LevelData.ITEM_SUBITEM_LIMIT ] )
			subItemArg1.material.color = Color.blue;
		else
			subItemArg1.material.color = Color.white;
		
		
		// Puts the "/limit" text right after the count's screen rect, so "3" and "/10" read as
		// "3/10" whatever width the count has.
		Rect rect = subItemArg1.GetScreenRect();
		subItemText3.text = "/" + itemInfo[ LevelData.ITEM_SUBITEM_LIMIT ];
		Vector2 text3Offset = subItemText3.pixelOffset;
		text3Offset.x = rect.x + rect.width;
		subItemText3.pixelOffset = text3Offset;
		
		// When full, dashes are shown; otherwise the price and, for types other than 3, "/buy
		// count", for example "200/30". Type 3 shows the price alone.
		subItemArg2.text = isFull() ? (" --" + ( mainItemType != 3 ? "/-- " : "" )) : ("" + StoreItemSelect.getSubItemPrice( mainItemType, mainItemID) + ( mainItemType != 3 ? "/" + itemInfo[ LevelData.ITEM_SUBITEM_BUYCOUNT ] : "" ) );
		if( needMoneyIAP() ) 
			subItemArg2.material.color = Color.red;
		else
			subItemArg2.material.color = Color.white;
		
		Vector2 arg2Offset = subItemArg2.pixelOffset;
		arg2Offset.x = subItemArg1.pixelOffset.x;
		subItemArg2.pixelOffset = arg2Offset;
		
		doUpdateItemInfo = false;
	}
	
	
	void Update() {
		if (isPause) return;
		if ( doUpdateItemInfo ) UpdateItemInfo();
		
   		// The click is checked only while the button is focused, and focus also tells the store
   		// handler which item type is active.
   		if( Utility.onButtonFocused_check( subButton, ConstParameter.COLOR_NORMAL , ConstParameter.COLOR_FOCUSED ) ) {
   			if (storeHandler != null)  storeHandler.UISetFocused( mainItemType );
   			
   			if( Utility.onButtonClicked_check( subButton, ConstParameter.COLOR_FOCUSED , ConstParameter.COLOR_CLICKED ) )
   				OnButtonBuyBullet();
		}
   	}
   	
   	public void setPause(bool pause) {
   		isPause = pause;
   		if (storeHandler != null) storeHandler.setPause(isPause);
   	}
   	
	public void OnButtonBuyBullet () {
		if (Debug.isDebugBuild) Debug.Log("OnButtonBuyBullet");
		setPause(true);
		if( ConstInstance.useVELNENO_IAP ) {
			// needMoney is price minus current money, for example 300 - 120 = 180; the in-app path
			// runs only when checkSubItem also reports result 2.
			int needMoney = StoreItemSelect.getSubItemPrice( mainItemType, mainItemID) - ConstInstance.getPlayerMoney();
			if (Debug.isDebugBuild) Debug.Log("OnButtonBuyBullet needMoney: " + needMoney );
			if( needMoneyIAP() && needMoney > 0 ) {
				iapIdx = (IAPData.instance.getNeedMoneyIndex(needMoney));
				if( ConstInstance.showIAPCost ) {
					showIAPConfirm( true );
					// The confirm page gets the index relative to the first gold item as well as
					// the absolute index; its answer arrives in onIAPConfirmResult.
					StartCoroutine( iapConfirm.showPage(true, iapIdx - IAPData.Item_Idx_Gold1, iapIdx) );
				}
				else StartCoroutine(doIAPPurchase());
			}
			else
				updatePurchase();
		} else {
			updatePurchase();
		}
	}

	public void showIAPConfirm( bool isShow ) {
		// Registering this slot's handler routes the confirm page's answer here; clearing it stops
		// later answers from reaching this slot.
		if(isShow) iapConfirm.onIAPConfirmResult = this.onIAPConfirmResult;
		else iapConfirm.onIAPConfirmResult = null;
	}
	
	public void onIAPConfirmResult(bool clickBuy) {
		showIAPConfirm(false);
		// Declining has to unpause here, because updatePurchase, which would otherwise unpause, is
		// not reached.
		if(clickBuy) StartCoroutine(doIAPPurchase());
		else setPause(false);
	}
	
	public IEnumerator doIAPPurchase() {
		// Waits for the purchase coroutine to finish before reading its result.
		yield return StartCoroutine( IAPData.instance.doItemPurchase(iapIdx) );
		if( Debug.isDebugBuild ) Debug.Log("doIAPPurchase(), isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded() );
	
		// On success the purchased item is applied and then the store item is bought as usual; on
		// failure the slot unpauses and the coroutine stops.
		if( IAPData.instance.isPurchaseSucceeded() ) IAPData.instance.PurchaseWork( iapIdx );
		else {
			setPause(false);
			yield break;
		}
		updatePurchase();
	}
	
	public void updatePurchase() {
		int price, buyResult;
		// The price is read before buySubItem runs, and that value is what gets charged.
		price = StoreItemSelect.getSubItemPrice( mainItemType, mainItemID);
		buyResult = StoreItemSelect.buySubItem( mainItemType, mainItemID);
		
		
		// Result 0 is a successful buy: a sound chosen by item type plays, the negated price goes
		// to setPlayerMoney and the slot is redrawn next frame. Results 1 and 2 only play the
		// error sound.
		if( buyResult == 0 ) {
			if( mainItemType == 0 || mainItemType == 1 )
				PlaySound( (int)OTHER_SOUND_LIST.BuyBullet );
			else if( mainItemType == 3 )
				PlaySound( (int)OTHER_SOUND_LIST.Armor );
			else
				PlaySound( (int)OTHER_SOUND_LIST.Buy );
	
			ConstInstance.setPlayerMoney( - price );
			doUpdateItemInfo = true;
		}
		else if( buyResult == 1 ) {
			PlaySound( (int)OTHER_SOUND_LIST.Error );
		}
		else if( buyResult == 2 ) {
			PlaySound( (int)OTHER_SOUND_LIST.Error );
		}
		
		// Runs for every result, so the money display is refreshed and the slot unpauses even when
		// the buy fails.
		if( storeHandler != null ) storeHandler.updateMoney();
		setPause(false);
	}
	
	public bool needMoneyIAP() {
		// A checkSubItem result of 2 turns the price red and opens the in-app purchase path in
		// OnButtonBuyBullet.
		return StoreItemSelect.checkSubItem( mainItemType, mainItemID ) == 2;
	}
	
	public bool isFull() {
		// A checkSubItem result of 1 replaces the price with dashes.
		return StoreItemSelect.checkSubItem( mainItemType, mainItemID ) == 1;
	}
}
