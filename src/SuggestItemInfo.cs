/*
 * Shows one suggested store item (a mini texture, a name on the weapon page or an armor label
 * otherwise, and a price or an equipped mark) and buys it. Update polls the buy button;
 * OnButtonBuy pauses this script and suggestItemHandler, then buys with in-game money or, when the
 * IAP flag is on and money is short, first runs an IAP pack purchase, optionally behind the
 * iapConfirm dialog. Each path ends by clearing the pause, and a successful buy sets hasBuy and
 * doUpdateItemInfo so the next Update redraws the panel.
 */
using System.Collections;
using UnityEngine;

public class SuggestItemInfo : MonoBehaviour
{
	public bool isWeaponPage;
	public int mainItemType = -1;
	public int mainItemID = -1;
	
	public GUITexture mainItemTexture;
	public GUIText itemName;
	public GUIText itemPrice;
	public GUITexture iconPrice;
	public GUITexture buyButtonTexture;
	
	public GUITexture equippedTexture;
	public GUITexture armorTexture;
	/// <summary>
	/// Indexed by mainItemID on the armor page, so armor IDs there must be 0 to 3.
	/// </summary>
	private string[] armorTextureName = {"font_armor_0","font_armor_1","font_armor_2","font_armor_3"};
	private string armorTextureNamePrefix = "VELNENOPage/";

	public AudioDynamicObject playSoundScript;

	private Paladin.GUI.CustomButton buyButton;
	private string[] itemInfo;
	private bool doUpdateItemInfo = false;
	private bool showItem = true;
	
	private bool hasBuy = false;
	private bool isPause = false;
	
	public IAPConfirmHandler2 iapConfirm;
	public int iapIdx = 0;
	
	public SuggestItemHandler suggestItemHandler;

	public void Awake()
	{
		itemName.enabled = isWeaponPage;
	    armorTexture.enabled = !isWeaponPage;
	}
	
	// Use this for initialization
	public void Start () {
		buyButton = new Paladin.GUI.CustomButton( buyButtonTexture );
	}

	public void PlaySound(int idx)
	{
		if(playSoundScript != null)
			playSoundScript.PlaySound(idx);
	}

	public void showItemInfo(bool isShow)
	{
		// Repeat calls do nothing; only direct children's GUIText and GUITexture are toggled.
		if (showItem == isShow)
			return;

		showItem = isShow;
		foreach(Transform t in transform)
		{
			if(t.guiText)
			{
				t.guiText.enabled = showItem;
			}
			
			if (t.guiTexture)
			{
				t.guiTexture.enabled = showItem;
			}
		}
	}
	
	public void UpdateItemInfo()
	{
		if(mainItemID == -1)
		{
			showItemInfo(false);
			doUpdateItemInfo = false;
			return;
		}
		else
		{
			showItemInfo(true);
		}
		itemInfo = StoreItemSelect.getItemInfo(mainItemType, mainItemID);
		
		mainItemTexture.texture = Resources.Load("GUI/" + itemInfo[LevelData.ITEM_MINI_TEXTURE], typeof(Texture2D)) as Texture2D;
		if(isWeaponPage)
		 	itemName.text = itemInfo[LevelData.ITEM_ITEM_NAME];
		else
			armorTexture.texture = Resources.Load(armorTextureNamePrefix + armorTextureName[mainItemID], typeof(Texture2D)) as Texture2D;
		if(!hasBuy)
		{
			int price = StoreItemSelect.getMainItemPrice( mainItemType, mainItemID );
			itemPrice.text = "" + price;
			// Red when the player cannot afford it, e.g. 80 money against a price of 100.
			itemPrice.material.color = StoreItemSelect.getMoney() >= price ? Color.white : Color.red;
		}
		
		iconPrice.enabled = !hasBuy;
		itemPrice.enabled = !hasBuy;
		buyButtonTexture.enabled = !hasBuy;
		equippedTexture.enabled = hasBuy;
		
		doUpdateItemInfo = false;
	}
	
	// Update is called once per frame
	public void Update () {
		
		// While a purchase is running, the panel neither refreshes nor takes clicks.
		if(isPause)
			return;

		if (doUpdateItemInfo)
		{
			UpdateItemInfo();
		}

		if( Paladin.Util.Utility.onButtonFocused_check( buyButton ,Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED) )
		{
			if( Paladin.Util.Utility.onButtonClicked_check( buyButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED ) )
			{
				OnButtonBuy();
				return;
			}
		}
	}
	
	public void OnButtonBuy()
	{
		isPause = true;
		suggestItemHandler.setPause( isPause );
		
		if(ConstInstance.useVELNENO_IAP)
		{
			// Shortfall, e.g. price 500 with 320 money gives 180; any value above 0 buys the pack
			// getNeedMoneyIndex picks for it.
			int needMoney = StoreItemSelect.getMainItemPrice( mainItemType, mainItemID ) - ConstInstance.getPlayerMoney();
		
			if(Debug.isDebugBuild) Debug.Log("OnButtonBuy needMoney: " + needMoney);

			if(needMoney > 0)
			{
				iapIdx = IAPData.instance.getNeedMoneyIndex(needMoney);
				if(ConstInstance.showIAPCost)
				{
					showIAPConfirm(true);
					// The second argument is the pack's offset from the first gold pack.
					StartCoroutine(iapConfirm.showPage(true, iapIdx - IAPData.Item_Idx_Gold1, iapIdx));
				}
				else
				{
					StartCoroutine( doIAPPurchase() );
				}
			}
			else
			{
				updatePurchase();
			}
		}
		else
		{
			updatePurchase();
		}
	}
	
	public void showIAPConfirm(bool isShow)
	{
		if(isShow)
			iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
		else
			iapConfirm.onIAPConfirmResult = null;
	}
	
	public void onIAPConfirmResult(bool clickBuy)
	{
		showIAPConfirm(false);
		
		if(clickBuy)
		{
			StartCoroutine( doIAPPurchase() );
		}
		else
		{
			isPause = false;
			suggestItemHandler.setPause( isPause );
		}
	}
	
	public IEnumerator doIAPPurchase()
	{
		yield return StartCoroutine( IAPData.instance.doItemPurchase(iapIdx) );
		if(Debug.isDebugBuild) Debug.Log("doIAPPurchase(), isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded() );
		if(IAPData.instance.isPurchaseSucceeded())
		{
			IAPData.instance.PurchaseWork(iapIdx);
			
			SendMessageUpwards("updateMoney");
		}
		else
		{
			isPause = false;
			suggestItemHandler.setPause( isPause );
			yield break;
		}
		
		// Money is checked again here, so a pack smaller than the shortfall still ends in the
		// failure sound.
		updatePurchase();
	}

	public void updatePurchase()
	{
		// Sound 1 means money is still too low; either way the pause is released.
		if(!setItemStatus())
		{
			PlaySound(1);
		}

		isPause = false;
		suggestItemHandler.setPause( isPause );
	}

	/// <summary>
	/// Returns false and changes nothing when money is short; otherwise plays sound 4 for type 3
	/// and sound 3 for the rest.
	/// </summary>
	public bool setItemStatus()
	{
		//消费后变成已装备并扣钱
		int price = StoreItemSelect.getMainItemPrice( mainItemType, mainItemID );
		
		if(ConstInstance.getPlayerMoney() < price)
		{
			return false;
		}
		else
		{
			if(mainItemType == 3)
				PlaySound(4);
			else
				PlaySound(3);
			
			// The money setter gets the negated price. The new item's slot 2 takes its bonus
			// parsed from LevelData and its slot 1 becomes 2, while the previously equipped item
			// of that type, if any, drops to 1.
			ConstInstance.setPlayerMoney(-price);
			ConstInstance.StoreItemData[mainItemType][mainItemID][ 2 ] = int.Parse( LevelData.ItemFullData[mainItemType][mainItemID][ LevelData.ITEM_SUBITEM_BONUS ] ); 
			ConstInstance.StoreItemData[mainItemType][mainItemID][ 1 ] = 2; 
	
			if( ConstInstance.playerInfo.EquipmentIndex[mainItemType] != -1 )	
				ConstInstance.StoreItemData[mainItemType][ConstInstance.playerInfo.EquipmentIndex[mainItemType] ][ 1 ] = 1;
			ConstInstance.playerInfo.EquipmentIndex[mainItemType] = mainItemID;
			
			// Makes the next redraw hide the price and button and show the equipped mark.
			hasBuy = true;
			
			doUpdateItemInfo = true;
			SendMessageUpwards("updateMoney");
			SendMessageUpwards("UpdateItemInfo");
			
			ConstInstance.setGunRemindData(mainItemType, mainItemID, 2);
			ConstInstance.setAllNewGunRemindData();
			
			return true;
		}
	}
}
