using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a level: the pause menu (the world stops while it is open), the tutorial steps on the first
/// campaign level, the player's tallies, and the level end, which hands PlayerInfo.getResult() to the
/// result page, shows it and checks its unlock and rating pop-ups.
/// </summary>
[System.Serializable]
public class GameControl : GameControlBase {
	public GameObject pauseObject;
	public GameObject resultObject;
	public GameObject teachingObject;
	
	private GamePauseHandler gamePauseHandler;
	private GameResultHandler gameResultHandler;
	private GameTeachingHandler gameTeachingHandler;
	private PlayerInfo playerInfo;
	private bool isLevelEnd = false;
	
	public override void Awake() {
		base.Awake();
		gamePauseHandler = pauseObject.GetComponent(typeof(GamePauseHandler)) as GamePauseHandler;
		gameResultHandler = resultObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler;
		if (teachingObject != null) gameTeachingHandler = teachingObject.GetComponent(typeof(GameTeachingHandler)) as GameTeachingHandler;
	}
	
	public override void Start() {
		base.Start();
		playerInfo = ConstInstance.getPlayerInfo();
		playerInfo.resetGameInfo();
		showPauseMenu(false);
		
		// The tutorial runs on the first campaign level while the player still has help showings left.
		if (gameTeachingHandler != null && playerInfo.showHelpCnt > 0 && ConstInstance.gameMode == GameMode.Campaign && ConstInstance.getCurrentLevel() == Vector2.zero) {
			teachingStep = 0;
			StartCoroutine(startTeaching());
		}
	}
	
	/// <summary>The first step shows once the overlay has started (hidden).</summary>
	IEnumerator startTeaching() {
		yield return null;
		if (teachingStep == 0) doTeachingStep();
	}
	
	public virtual void Update() {
		// A quit asked for by the pause page ends the level once.
		if (isQuit() && !isLevelEnd) {
			levelEnd(true);
			return;
		}
		if (isPause || isLevelEnd) return;
		
		// A tap moves the tutorial on.
		if (teachingStep < 19 && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			teachingStep++;
			doTeachingStep();
		}
	}
	
	/// <summary>
	/// Six hints (aim, fire, reload, switch weapon, grenade, enemy), two steps each: the hint page shows with its
	/// marker (the last marker going), then the page hides and the marker stays to be tried. Step 12 takes the
	/// last marker away and ends the tutorial (teachingStep 19).
	/// </summary>
	void doTeachingStep() {
		int hint = teachingStep / 2;
		if (teachingStep % 2 == 1) {
			gameTeachingHandler.SetStepBGNext();
			return;
		}
		if (hint > 0) enableHint(hint - 1, false);
		if (hint >= 6) {
			teachingStep = 19;
			playerInfo.updateShowHelpCnt();
			ConstInstance.storeData(StoreDataType.PlayerInfo, true);
			return;
		}
		gameTeachingHandler.SetStepBGNext();
		enableHint(hint, true);
	}
	
	void enableHint(int hint, bool show) {
		switch (hint) {
		case 0: gameTeachingHandler.EnableAimTexture(show); break;
		case 1: gameTeachingHandler.EnableFireTexture(show); break;
		case 2: gameTeachingHandler.EnableReloadTexture(show); break;
		case 3: gameTeachingHandler.EnableSwitchWTexture(show); break;
		case 4: gameTeachingHandler.EnableGrenadeTexture(show); break;
		case 5: gameTeachingHandler.EnableEnemyTexture(show, Vector3.zero); break;
		}
	}
	
	/// <summary>A level ended during the tutorial takes its hint page and markers away.</summary>
	void stopTeaching() {
		teachingStep = 19;
		gameTeachingHandler.EnableStepBGTexture(false);
		for (int i = 0; i < 6; i++) enableHint(i, false);
	}
	
	public override void showPauseMenu(bool isShowMenu) {
		if (isLevelEnd) return;
		isPause = isShowMenu;
		Time.timeScale = isShowMenu ? 0f : 1f;
		gamePauseHandler.showGamePause(isShowMenu);
	}
	
	public override void setPause(bool pause) {
		isPause = pause;
	}
	
	/// <summary>
	/// Ends the level (a quit counts as a failed run): the pause page closes and the result page gets the run's
	/// figures.
	/// </summary>
	public virtual void levelEnd(bool isDead) {
		if (isLevelEnd) return;
		if (Debug.isDebugBuild) Debug.Log("GameControl levelEnd isDead=" + isDead + ", isQuit=" + isQuit());
		gamePauseHandler.showGamePause(false);
		if (teachingStep < 19) stopTeaching();
		isLevelEnd = true;
		isPause = true;
		// Time runs again for the result page's waits (pop-up delays, the billing managers' polling).
		Time.timeScale = 1f;
		gameResultHandler.updateResults(playerInfo.getResult(), isDead);
		gameResultHandler.showGameResult(true);
		gameResultHandler.checkUnlockPopUp();
		gameResultHandler.checkRatingPopUp();
	}
	
	/// <summary>Lets time run again before the level is left or played again.</summary>
	public virtual void reset() {
		Time.timeScale = 1f;
	}
	
	public override void updateShot() { playerInfo.updateShot(); }
	
	public override void updateHit(bool isHit) { playerInfo.updateHit(isHit); }
	
	public override void hitItem(DropItem _itemType, GameObject gameObject, int money) {
		playerInfo.hitItemCount++;
		playerInfo.killMoney += money;
	}
	
	public override void hitItem(DropItem _itemType, GameObject gameObject) {
		playerInfo.hitItemCount++;
	}
}
