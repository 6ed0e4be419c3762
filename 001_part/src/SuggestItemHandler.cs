using UnityEngine;

/// <summary>
/// The suggestion page offering items before a level (useVELNENO_IAP). The display mode says whether it is
/// shown on its own scene before the next level (true) or on the result page after a death (false).
/// </summary>
[System.Serializable]
public class SuggestItemHandler : MonoBehaviour {
	static bool isDisplayBeforeLevel = true;
	
	public static void setDisplayMode(bool beforeLevel) {
		isDisplayBeforeLevel = beforeLevel;
	}
	
	/// <summary>Whether there is an item to offer: armour while none is bought.</summary>
	public static bool checkSuggestItem() {
		for (int i = 0; i < ConstInstance.StoreItemData[3].Length; i++)
			if (ConstInstance.StoreItemData[3][i][1] != 0) return false;
		return true;
	}
	
	public void showPage(bool isShow) {
		gameObject.SetActiveRecursively(isShow);
	}
	
	public void updateInfo() {
		BroadcastMessage("UpdateItemInfo", null, SendMessageOptions.DontRequireReceiver);
	}
}
