/*
 * Shows the option page over the page that opened it and returns there when closed. Awake wraps
 * the two textures as buttons, and Start finds the player's InputControl for sounds. Each frame,
 * Update checks the back key first and then the focused button. All three ways out end in
 * OnButtonBack; Accept plays the button sound and the other two play the back sound.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

/// <summary>
/// The option page. The page that opens it passes itself (setDisplayData); Cancel, Accept and the back key
/// close the option page and show that page again.
/// </summary>
[System.Serializable]
public class GameOptionHandler : MonoBehaviour {
	public GUITexture cancelTexture;
	public GUITexture acceptTexture;
	
	private CustomButton cancelButton;
	private CustomButton acceptButton;
	
	private OptionMode prePageOption;
	private GameObject prePageObject;
	/// <summary>
	/// Stays null when no object tagged Player exists, and PlaySound then plays nothing.
	/// </summary>
	private InputControl playSoundScript;
	
	void Awake() {
		cancelButton = new CustomButton(cancelTexture);
		acceptButton = new CustomButton(acceptTexture);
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
	
	/// <summary>Remembers the page to return to.</summary>
	public void setDisplayData(GameObject gameObject, OptionMode mode) {
		prePageObject = gameObject;
		prePageOption = mode;
	}
	
	void Update() {
		if (Utility.onBack_check()) {
			OnButtonBack((int)OTHER_SOUND_LIST.Back);
			return;
		}
		// Only one button is handled per frame: Accept is checked only when Cancel is not focused.
		if (Utility.onButtonFocused_check(cancelButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
			if (Utility.onButtonClicked_check(cancelButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonBack((int)OTHER_SOUND_LIST.Back);
		} else if (Utility.onButtonFocused_check(acceptButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
			if (Utility.onButtonClicked_check(acceptButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonBack((int)OTHER_SOUND_LIST.Button);
		}
	}
	
	/// <summary>Closes the page and shows the one that opened it.</summary>
	public void OnButtonBack(int sound) {
		PlaySound(sound);
		cancelButton.reset(ConstParameter.COLOR_NORMAL);
		acceptButton.reset(ConstParameter.COLOR_NORMAL);
		showPage(false);
		// From the game page, the pause menu is reopened through GamePauseHandler rather than by
		// activating the object. With no page remembered, nothing is shown again.
		if (prePageOption == OptionMode.GamePage && prePageObject != null) {
			GamePauseHandler pause = prePageObject.GetComponent(typeof(GamePauseHandler)) as GamePauseHandler;
			if (pause != null) pause.showGamePause(true);
		} else if (prePageObject != null) {
			prePageObject.SetActiveRecursively(true);
		}
	}
}
