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
}
