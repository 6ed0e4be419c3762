using UnityEngine;

/// <summary>The result page of the first kind of mini game; the unlock pop-up hides it and shows it again.</summary>
[System.Serializable]
public class SmallGameResultHandler : MonoBehaviour {
	public GameObject resultPage;
	
	public void showGameResult(bool isShowResult, bool isShowAD) {
		if (resultPage != null) resultPage.SetActiveRecursively(isShowResult);
	}
	
	/// <summary>The unlock pop-up has been closed; the mini game pages open no further pop-up.</summary>
	public void checkUnlockPopUp() {
	}
}
