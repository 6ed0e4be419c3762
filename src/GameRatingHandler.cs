/*
 * Runs the rating pop-up over the result page or another page. setDisplayData must come first: it
 * remembers the page to return to and, for the game page, hides the result page. Update treats the
 * back key as Cancel and otherwise handles whichever button is focused. OK and Cancel both end in
 * goBack, which saves the rating data, resets the buttons, hides the pop-up and shows the
 * remembered page again.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

/// <summary>
/// The rating pop-up. OK opens the game's store page to rate it and gives the rating bonus once; Cancel
/// asks again after a few more campaign wins. Both return to the page that opened it.
/// </summary>
[System.Serializable]
public class GameRatingHandler : MonoBehaviour {
	public GUITexture cancelTexture;
	public GUITexture okTexture;
	
	public static string RATING_URL = "market://details?id=com.paladin.sniper";
	public static int RATING_BONUS = 5000;
	public static int RATING_ASK_AGAIN = 3;
	
	private CustomButton cancelButton;
	private CustomButton okButton;
	
	private OptionMode prePageOption;
	private GameObject prePageObject;
	private InputControl playSoundScript;
	
	void Awake() {
		cancelButton = new CustomButton(cancelTexture);
		okButton = new CustomButton(okTexture);
	}
	
	void Start() {
		GameObject player = GameObject.FindWithTag("Player");
		if (player != null) playSoundScript = player.GetComponentInChildren(typeof(InputControl)) as InputControl;
	}
	
	public void PlaySound(int idx) {
		if (playSoundScript != null) playSoundScript.PlayOtherSound(idx);
	}
	
	public void showPage(bool isShow) {
		gameObject.SetActiveRecursively(isShow);
	}
	
	/// <summary>Remembers the page to return to and hides it while the pop-up is open.</summary>
	public void setDisplayData(GameObject gameObject, OptionMode mode) {
		prePageObject = gameObject;
		prePageOption = mode;
		// The cast result is used without a check, so a game-page caller must pass an object that
		// carries a GameResultHandler.
		if (prePageOption == OptionMode.GamePage) (prePageObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler).showGameResult(false, true);
	}
	
	void Update() {
		if (Utility.onBack_check()) {
			OnButtonCancel();
			return;
		}
		if (Utility.onButtonFocused_check(cancelButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
			if (Utility.onButtonClicked_check(cancelButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonCancel();
		} else if (Utility.onButtonFocused_check(okButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
			if (Utility.onButtonClicked_check(okButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonOK();
		}
	}
	
	public void OnButtonOK() {
		PlaySound((int)OTHER_SOUND_LIST.Button);
		Application.OpenURL(RATING_URL);
		// hasRatingBonus works as a once flag: at 0 it pays RATING_BONUS (5000) and becomes 1, so
		// pressing OK again opens the store page but pays nothing.
		if (ConstInstance.hasRatingBonus == 0) {
			ConstInstance.hasRatingBonus = 1;
			ConstInstance.setPlayerMoney(RATING_BONUS);
			ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		}
		goBack();
	}
	
	public void OnButtonCancel() {
		PlaySound((int)OTHER_SOUND_LIST.Back);
		// Sets the pass count to RATING_ASK_AGAIN, which is 3.
		ConstInstance.currentPassingCount = RATING_ASK_AGAIN;
		goBack();
	}
	
	void goBack() {
		// Saving happens on both paths, and on the OK path it comes after the store page has
		// already been opened.
		ConstInstance.storeData(StoreDataType.Rating, true);
		ConstInstance.writeFile();
		cancelButton.reset(ConstParameter.COLOR_NORMAL);
		okButton.reset(ConstParameter.COLOR_NORMAL);
		showPage(false);
		// The result page is told the pop-up is closed before it is shown again.
		if (prePageOption == OptionMode.GamePage) {
			GameResultHandler result = prePageObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler;
			result.isShowRatingPop = false;
			result.showGameResult(true, true);
		} else if (prePageObject != null) {
			prePageObject.SetActiveRecursively(true);
		}
	}
}
