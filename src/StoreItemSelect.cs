using UnityEngine;

/// <summary>
/// The store's item selection. The static (type, id) members answer for any item: its data row, stock,
/// prices, and the buying of stock (sub items), which the ammo shop between levels and the store rows use.
/// </summary>
[System.Serializable]
public class StoreItemSelect : MonoBehaviour {
	
	public static string[] getItemInfo(int type, int id) {
		return LevelData.ItemFullData[type][id];
	}
	
	public static int getItemCount(int type, int id) {
		return ConstInstance.StoreItemData[type][id][2];
	}
	
	public static int getMoney() {
		return ConstInstance.getPlayerMoney();
	}
	
	public static int getMainItemPrice(int type, int id) {
		return int.Parse(LevelData.ItemFullData[type][id][LevelData.ITEM_COST]);
	}
	
	/// <summary>
	/// Stock one buy adds: armour is repaired to its limit, other items get one batch of ITEM_SUBITEM_BUYCOUNT,
	/// or what is left below the limit when that is less.
	/// </summary>
	public static int getSubItemBuyCount(int type, int id) {
		string[] info = LevelData.ItemFullData[type][id];
		int space = int.Parse(info[LevelData.ITEM_SUBITEM_LIMIT]) - getItemCount(type, id);
		if (type == 3) return Mathf.Max(0, space);
		return Mathf.Max(0, Mathf.Min(space, int.Parse(info[LevelData.ITEM_SUBITEM_BUYCOUNT])));
	}
	
	/// <summary>
	/// Price of one buy: ITEM_SUBITEM_COST for a full batch, in proportion for less (armour by the point).
	/// A full item costs nothing.
	/// </summary>
	public static int getSubItemPrice(int type, int id) {
		string[] info = LevelData.ItemFullData[type][id];
		return getSubItemBuyCount(type, id) * int.Parse(info[LevelData.ITEM_SUBITEM_COST]) / int.Parse(info[LevelData.ITEM_SUBITEM_BUYCOUNT]);
	}
	
	/// <summary>0 when the item's stock can be bought, 1 when it is full, 2 when the money is short.</summary>
	public static int checkSubItem(int type, int id) {
		if (getSubItemBuyCount(type, id) <= 0) return 1;
		if (getMoney() < getSubItemPrice(type, id)) return 2;
		return 0;
	}
	
	/// <summary>Adds one buy of stock when checkSubItem allows it; the caller takes the price. Returns checkSubItem.</summary>
	public static int buySubItem(int type, int id) {
		int result = checkSubItem(type, id);
		if (result == 0) ConstInstance.StoreItemData[type][id][2] += getSubItemBuyCount(type, id);
		return result;
	}
	
	// ---- the store page's selection (StoreMenu): a tab is an item type, the selection an item ID of it ----
	
	public StoreMain storeMainScript;
	public MainItemInfo mainItemInfo;
	public SubItemInfo subItemInfo;
	public GUIText moneyText;
	public AudioDynamicObject playSoundScript;
	
	private int tabIndex = 0;
	private int itemSelectIndex = 0;
	// The control the pointer last focused, by kind (0 tabs, 1 item arrows, 2 buy gun, 3 buy bullet) and index.
	private int focusedKind = -1;
	private int focusedIndex = -1;
	
	public virtual void Start() {
		// The panels show the first selection from their own Start.
		selectTab(0);
		updateMoney(0);
	}
	
	public virtual string[] getItemInfo() { return getItemInfo(tabIndex, itemSelectIndex); }
	public virtual int getItemCount() { return getItemCount(tabIndex, itemSelectIndex); }
	public virtual int getMainItemPrice() { return getMainItemPrice(tabIndex, itemSelectIndex); }
	public virtual int getSubItemPrice() { return getSubItemPrice(tabIndex, itemSelectIndex); }
	public virtual int checkSubItem() { return checkSubItem(tabIndex, itemSelectIndex); }
	
	/// <summary>Buys one batch of the selected item's stock and takes its price. Returns checkSubItem's answer.</summary>
	public virtual int buySubItem() {
		int price = getSubItemPrice();
		int result = buySubItem(tabIndex, itemSelectIndex);
		if (result == 0) {
			PlaySound(2);
			updateMoney(-price);
			saveStore();
			refreshItemInfo();
		}
		return result;
	}
	
	/// <summary>0 not bought, 1 bought, 2 equipped.</summary>
	public virtual int getItemStatus() {
		return ConstInstance.StoreItemData[tabIndex][itemSelectIndex][1];
	}
	
	/// <summary>
	/// Moves the selected item to status 1 (bought: takes its price when useMoney, and gives its starting
	/// stock) or 2 (equipped: the item equipped before in its type goes back to bought). Money short opens
	/// the store's IAP ask page. Returns whether the status changed.
	/// </summary>
	public virtual bool setItemStatus(int status, bool useMoney) {
		int[] item = ConstInstance.StoreItemData[tabIndex][itemSelectIndex];
		if (status == 1 && item[1] == 0) {
			int price = getMainItemPrice();
			if (useMoney && getMoney() < price) {
				if (Debug.isDebugBuild) Debug.Log("StoreItemSelect setItemStatus: money " + getMoney() + " short of " + price);
				getStoreMainScript().openIapAskPage(tabIndex, itemSelectIndex, true);
				return false;
			}
			PlaySound(tabIndex == 3 ? 5 : 4);
			if (useMoney) updateMoney(-price);
			item[1] = 1;
			item[2] = int.Parse(getItemInfo()[LevelData.ITEM_SUBITEM_BONUS]);
			ConstInstance.setGunRemindData(tabIndex, itemSelectIndex, 2);
			ConstInstance.setAllNewGunRemindData();
		} else if (status == 2 && item[1] == 1) {
			PlaySound(0);
			int equipped = ConstInstance.playerInfo.EquipmentIndex[tabIndex];
			if (equipped != -1) ConstInstance.StoreItemData[tabIndex][equipped][1] = 1;
			item[1] = 2;
			ConstInstance.playerInfo.EquipmentIndex[tabIndex] = itemSelectIndex;
		} else {
			return false;
		}
		saveStore();
		refreshItemInfo();
		if (mainItemInfo) mainItemInfo.updateNewGUITexture();
		return true;
	}
	
	public virtual int getTabIndex() { return tabIndex; }
	
	/// <summary>Shows the tab's item sheet from the item equipped in it, else from its first item.</summary>
	public virtual void setTabIndex(int index) {
		selectTab(index);
		refreshItemInfo();
	}
	
	void selectTab(int index) {
		tabIndex = index;
		int equipped = ConstInstance.playerInfo.EquipmentIndex[tabIndex];
		itemSelectIndex = equipped != -1 ? equipped : itemAtPlace(0);
	}
	
	public virtual int getItemSelectIndex() { return itemSelectIndex; }
	
	public virtual StoreMain getStoreMainScript() { return storeMainScript; }
	
	/// <summary>The selected weapon's stock, which fills its magazines.</summary>
	public virtual int getWeaponMagazineSpace() { return getItemCount(); }
	
	/// <summary>Steps to the next (or previous) item of the sheet, round from the last to the first.</summary>
	public virtual void NextSheetRightItem(bool next) {
		int count = LevelData.ItemFullData[tabIndex].Length;
		int place = LevelData.ShopItemDataSequeue[tabIndex][itemSelectIndex][0];
		itemSelectIndex = itemAtPlace((place + (next ? 1 : count - 1)) % count);
		refreshItemInfo();
	}
	
	int itemAtPlace(int place) {
		int[][] sheet = LevelData.ShopItemDataSequeue[tabIndex];
		for (int id = 0; id < sheet.Length; id++)
			if (sheet[id][0] == place) return id;
		return 0;
	}
	
	/// <summary>Adds change to the money (0 only shows it again) and shows the money.</summary>
	public virtual void updateMoney(int change) {
		if (change != 0) ConstInstance.setPlayerMoney(change);
		if (moneyText) moneyText.text = "" + getMoney();
	}
	
	public virtual void PlaySound(int idx) {
		if (playSoundScript != null) playSoundScript.PlaySound(idx);
	}
	
	public virtual void UISetTabFoucsed(int index) { setUIFocused(0, index); }
	public virtual void UISetGunFocused() { setUIFocused(1, 0); }
	public virtual void UISetBuyGunFocused() { setUIFocused(2, 0); }
	public virtual void UISetBuyBulletFocused() { setUIFocused(3, 0); }
	
	void setUIFocused(int kind, int index) {
		focusedKind = kind;
		focusedIndex = index;
	}
	
	/// <summary>The panels show the selected item again after a change of tab, item, status or stock.</summary>
	void refreshItemInfo() {
		if (mainItemInfo) mainItemInfo.UpdateItemInfo();
		if (subItemInfo) subItemInfo.UpdateItemInfo();
	}
	
	void saveStore() {
		ConstInstance.storeData(StoreDataType.Equipments, true);
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.writeFile();
	}
}
