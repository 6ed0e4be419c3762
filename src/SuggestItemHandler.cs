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
	
	// ---- the page: its rows (SuggestItemInfo), the money and the button that goes on ----
	
	public GUITexture continueTexture;
	public GUIText moneyText;
	public AudioDynamicObject playSoundScript;
	
	private Paladin.GUI.CustomButton continueButton;
	private bool isPause = false;
	
	public virtual void Start() {
		continueButton = new Paladin.GUI.CustomButton(continueTexture);
		updateInfo();
		updateMoney();
	}
	
	public virtual void Update() {
		if (isPause || ConstInstance.isFadeLoadingLevel) return;
		if (Paladin.Util.Utility.onBack_check()) {
			OnButtonContinue();
			return;
		}
		if (Paladin.Util.Utility.onButtonFocused_check(continueButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
			&& Paladin.Util.Utility.onButtonClicked_check(continueButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			OnButtonContinue();
	}
	
	/// <summary>A row pauses the page while its purchase runs.</summary>
	public virtual void setPause(bool pause) {
		isPause = pause;
	}
	
	/// <summary>Shows the money; the rows colour their prices by it again.</summary>
	public virtual void updateMoney() {
		if (moneyText) moneyText.text = "" + ConstInstance.getPlayerMoney();
		updateInfo();
	}
	
	/// <summary>
	/// Goes on to the level the page was opened for: before a level it loads the level chosen; on the
	/// result page it closes and the result page shows again.
	/// </summary>
	public virtual void OnButtonContinue() {
		isPause = true;
		if (playSoundScript != null) playSoundScript.PlaySound(0);
		ConstInstance.storeData(StoreDataType.Equipments, true);
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.writeFile();
		if (isDisplayBeforeLevel) {
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]], 0.5f);
		} else {
			showPage(false);
			isPause = false;
			GameResultHandler resultHandler = FindObjectOfType(typeof(GameResultHandler)) as GameResultHandler;
			if (resultHandler != null) resultHandler.showGameResult(true);
		}
	}
}
