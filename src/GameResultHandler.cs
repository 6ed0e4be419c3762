/*
 * Runs the end-of-level result page. updateResults reads an args array to fill in the labels,
 * scores, stars and coin reward, saves progress through ConstInstance, and sets flags that queue
 * pop-ups and purchase prompts. While isPause is false, Update handles at most one queued pop-up
 * or prompt per frame and returns. If nothing is queued, it handles the back key, gamepad focus
 * and X button, and touches on the five page buttons. showGameResult shows or hides the page
 * together with the ad banner and gamepad focus list. The button handlers pause the page before
 * they load another scene.
 */
using UnityEngine;
using Paladin.GUI;
using Boo.Lang.Runtime;
using System.Collections;

[System.Serializable]
public class GameResultHandler	: MonoBehaviour {
	/// <summary>
	/// The slots map to actions through the switch in Update: 0 try again, 1 store, 2 buy bullet, 3
	/// quit, 4 next level. Awake wraps each slot in a CustomButton at the same index in
	/// pageButtons.
	/// </summary>
	public GUITexture[]	buttonTextures = new GUITexture[5];
	CustomButton[] pageButtons;

	public GUIText nextButtonText;
	public GUIText stageTexts;
	public GUITexture resultTexts;
	/// <summary>
	/// Only en_US builds show these text labels. Other builds show the image labels in
	/// localTextures, and Awake toggles the two sets against each other.
	/// </summary>
	public GUIText[] lineTexts = new GUIText[5];
	/// <summary>
	/// Each value is placed just right of its label, at the label's right edge plus textOffset.
	/// </summary>
	public GUIText[] argTexts = new GUIText[4];
	public GUIText[] scoreTexts = new GUIText[6];
	public GUITexture[] starTexture = new GUITexture[3];
	public Texture2D[] resultTextures = new Texture2D[2];
	public GUITexture[] localTextures = new GUITexture[8];
	public GUITexture[] newGUITextures = new GUITexture[2];
	/// <summary>
	/// This is the gap between a label and its value: 16 in en_US and 8 otherwise, multiplied by
	/// the horizontal screen scale in Awake.
	/// </summary>
	private float textOffset;

	public GameObject mainObject;
	GameControl gameControl;

	public GameObject	pauseObject;
	GamePauseHandler gamePauseHandler;

	public GameObject	gameStoreObject;
	GameStoreHandler gameStoreHandler;

	public GameObject gameUnlockObject;
	GameUnlockHandler gameUnlockHandler;
	/// <summary>
	/// Delay in real seconds between checkUnlockPopUp or checkRatingPopUp stamping WaitPopUpTime
	/// and the pop-up appearing. It uses realtimeSinceStartup, so time scale does not affect it.
	/// For example, a stamp at 10.0 shows the pop-up on the first frame after 10.75.
	/// </summary>
	float PopUpHandleTime = 0.75F;
	float WaitPopUpTime = 0F;

	public GameObject gameRatingObject;
	GameRatingHandler gameRatingHandler;


	GameObject gameResultPage = null;
	Vector2 currentLevel = Vector2.zero;
	[HideInInspector]
	public bool isStageChanged = false;

	[HideInInspector]
	public bool isShowNextLevel = false;

	/// <summary>
	/// Slots 0 to 2 each hold a stage number to announce or -1 for none, and slot 3 equal to 1
	/// marks a stage change. updateResults replaces the array with the one returned by
	/// updateLevelProgress.
	/// </summary>
	int[] unlockPop = new int[]{-1,-1,-1,-1};
	[HideInInspector]
	public bool isShowUnlockPop = false;

	[HideInInspector]
	public bool isShowRatingPop = false;

	/// <summary>
	/// Update consumes these flags one per frame and clears each one before starting its purchase
	/// prompt. iapIndex holds the product passed to the confirm page and then to the purchase.
	/// </summary>
	bool isShowUnlockSurvivalIAP = false;
	bool isShowUnlockMiniGameIAP = false;
	int iapIndex = 0;

	bool isShowFreeBulletIAP = false;
	bool isShowFreeGrenadeIAP = false;

	bool isShowSuggestPage = false;
	SuggestItemHandler suggestItemHandler;

	IAPConfirmHandler2		iapConfirmHandler;

	/// <summary>
	/// The last ad state requested, kept boxed so showAD can return early when the same state is
	/// requested again.
	/// </summary>
	object isShowAD = null;

	// XPlayInput
	protected XperiaPlayInput xplayInput = null;
	protected XperiaPlayUI xplayUI = null;
	/// <summary>
	/// For each page button i, this holds {Index, Kind} in the gamepad grid and matches the Add
	/// calls in InitUI. For example, button 3 (quit) is {0,1}: index 0 in row 1.
	/// </summary>
	protected int[][] xplayFocusedList = new int[][]{
		new int[2]{0,0},
		new int[2]{1,0},
		new int[2]{2,0},
		new int[2]{0,1},
		new int[2]{1,1}
	};

	/// <summary>
	/// Starts true, so Update does nothing until showGameResult shows the page. The button handlers
	/// set it again before loading a scene, and the purchase prompts set it while their confirm
	/// page is open.
	/// </summary>
	bool isPause = true;

	private object adViewer;

	/// <summary>
	/// A touch claims a button when it begins over it. After that, only the same finger on the same
	/// button (lastFocusId) can keep focus or click it. Reset frees the claim when no finger is
	/// down.
	/// </summary>
	private int lastFingerId = -1;
	private int lastFocusId = -1;

	/// <summary>
	/// Set from updateEquipmentInfo. When false, the touch loop skips button 2, the button is drawn
	/// disabled, and InitUI makes it unselectable.
	/// </summary>
	bool isBuyBullet = false;

	// 分數權重
	private int[] ScoreWeight = new int[4]{
		100,
		100,
		50,
		50
	};

	/// <summary>
	/// Campaign hurt score starts here and drops by ScoreWeight[0] per hurt, with a floor of 0. For
	/// example, 30 hurts gives 10000 - 3000 = 7000, and 100 or more hurts gives 0.
	/// </summary>
	private int HurtScoreUpBound = 10000;

	private InputControl playSoundScript;

	public Texture btnBuyFullGame = null;
	private Texture saveBtnGUITexture = null;

	/// <summary>
	/// Hides the page when the scene loads and takes the handler components from the objects
	/// assigned in the Inspector. Those objects must be set, or GetComponent is called on null. It
	/// also builds the touch buttons and picks the text or image labels for the build's locale.
	/// </summary>
	public virtual void Awake()
	{
		gameResultPage = GameObject.Find("GameResultPage");
		if (gameResultPage == null)
		{
			if(Debug.isDebugBuild) Debug.LogError("找不到 GameResultPage 物件");
		}
		else
			gameResultPage.SetActiveRecursively(false);

		gameControl = mainObject.GetComponent(typeof(GameControl)) as GameControl;
		gamePauseHandler = mainObject.GetComponent(typeof(GamePauseHandler)) as GamePauseHandler;
		gameStoreHandler = gameStoreObject.GetComponent(typeof(GameStoreHandler)) as GameStoreHandler;
		gameUnlockHandler = gameUnlockObject.GetComponent(typeof(GameUnlockHandler)) as GameUnlockHandler;
		gameRatingHandler = gameRatingObject.GetComponent(typeof(GameRatingHandler)) as GameRatingHandler;

		// The suggestion page is looked up only when this IAP mode is on, and it starts hidden. If
		// it is missing, suggestItemHandler stays null and showSuggestPage does nothing.
		if (ConstInstance.useVELNENO_IAP)
		{
			GameObject suggestArmorPage = GameObject.Find("SuggestArmorPage");
			if (suggestArmorPage == null)
			{
				if(Debug.isDebugBuild) Debug.LogError("找不到 suggestArmorPage 物件");
			}
			else
			{
				suggestItemHandler = suggestArmorPage.GetComponent(typeof(SuggestItemHandler)) as SuggestItemHandler;
				if(suggestItemHandler == null)
				{
					if(Debug.isDebugBuild) Debug.LogError("找不到 suggestItemHandler 物件");
				}
				else
					suggestItemHandler.showPage(false);
			}
		}

		pageButtons = new CustomButton[buttonTextures.Length];
		for (int i=0; i<pageButtons.Length; i++)
			pageButtons[i] = new CustomButton(buttonTextures[i]);
		
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();

		for (int i=0; i<lineTexts.Length; i++)
			lineTexts[i].enabled = (ConstInstance.buildLocal == Local.en_US);

		for (int i=0; i<localTextures.Length; i++)
			localTextures[i].enabled = !(ConstInstance.buildLocal == Local.en_US);

		// For example, with a horizontal scale of 1.5 this is 24 in en_US and 12 otherwise.
		textOffset = (ConstInstance.buildLocal == Local.en_US) ? 16 : 8;
		textOffset *= Paladin.Util.ScreenParameter.getCurrentScaleX();
	}

	/// <summary>
	/// Needs an object tagged Player in the scene, because GetComponentInChildren is called on the
	/// result of the search.
	/// </summary>
	public virtual void Start()
	{
		GameObject player = GameObject.FindWithTag("Player");
		playSoundScript = (InputControl)player.GetComponentInChildren(typeof(InputControl));
		if(playSoundScript == null && Debug.isDebugBuild)
			Debug.Log(" InputControl is Empty!!");
	}
			

	/// <summary>
	/// Plays nothing when Start found no InputControl.
	/// </summary>
	public virtual void PlaySound(int idx)
	{
		if(playSoundScript != null)
			playSoundScript.PlayOtherSound(idx);
	}

	/// <summary>
	/// Shows or hides the page and the ad together. The "new" badges are refreshed only when the
	/// page is shown.
	/// </summary>
	public virtual void showGameResult(bool isShow)
	{
		showGameResult(isShow, isShow);
		if(isShow)
			updateNewGUITexture();
	}

	/// <summary>
	/// isPause is the inverse of visibility, so Update works only while the page is shown. Hiding
	/// the page here, as the buy-bullet and suggestion paths do, pauses it.
	/// </summary>
	public virtual void showGameResult(bool isShowResult, bool isShowAD) {
		gameResultPage.SetActiveRecursively(isShowResult);
		isPause = !isShowResult;

		showAD(isShowAD);
		// The gamepad focus list is rebuilt only when the page is being shown, not when it is hidden.
		if( isShowResult)
			InitUI();
	}
	
	/// <summary>
	/// Creates one ad viewer the first time this runs and then reuses it. The type comes from the
	/// first ConstInstance ad flag that is set, in the order the branches test them. If no flag is
	/// set, the viewer stays null and only the requested state is recorded.
	/// </summary>
	public virtual void showAD(object isShow)
	{
		if (RuntimeServices.EqualityOperator(isShowAD, isShow))
			return;
			
		isShowAD = isShow;
			
		if (adViewer == null)
		{
			if(ConstInstance.useAdMob)
				adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useAdwo)
				adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useUmeng)
				adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useDianJinOfferBanner)
				adViewer = new DianJinViewer();
		}
					
		// The same flag order picks the cast, so the call reaches the type that was created above.
		if (adViewer != null)
		{
			if(ConstInstance.useAdMob)
				(adViewer as AdMobViewer).setupAds(RuntimeServices.UnboxBoolean(isShow),81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useAdwo)
				(adViewer as AdwoViewer).setupAds(RuntimeServices.UnboxBoolean(isShow), 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useUmeng)
				(adViewer as UmengViewer).setupAds(RuntimeServices.UnboxBoolean(isShow), 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useDianJinOfferBanner)
				(adViewer as DianJinViewer).setupAds(RuntimeServices.UnboxBoolean(isShow), 81, ConstInstance.showAdMobDebug);
		}
	}

	public virtual void Reset()
	{
		lastFingerId = -1;
	}	

	public virtual void Update()
	{
		if (isPause)
			return;

		// Unlock pop-ups take priority over everything else. Once the delay has passed, each frame
		// shows the first pending mode and clears its slot, so several unlocks appear on
		// consecutive pop-ups. In this class, only checkUnlockPopUp clears the flag, so Update
		// keeps returning here until that happens.
		if (isShowUnlockPop)
		{
			if ((Time.realtimeSinceStartup - WaitPopUpTime) > PopUpHandleTime)
			{
				for(int i=0; i<3; i++)
				{
					if(unlockPop[i] != -1)
					{
						gameUnlockHandler.setDisplayData(this.gameObject, OptionMode.GamePage, i, unlockPop[i]);
						gameUnlockHandler.showPage(true);
						unlockPop[i] = -1;
						return;
					}
				}
			}
			return;
		}
		else if (isShowRatingPop)
		{
			// This repeats setDisplayData and showPage on every frame past the delay while
			// isShowRatingPop stays true.
			if ((Time.realtimeSinceStartup - WaitPopUpTime) > PopUpHandleTime)
			{
				gameRatingHandler.setDisplayData(this.gameObject, OptionMode.GamePage);
				gameRatingHandler.showPage(true);
			}
			return;
		}
		else if (isShowUnlockSurvivalIAP)
		{
			// The flag is cleared before the prompt starts, so the prompt opens once. The do
			// method then pauses Update.
			isShowUnlockSurvivalIAP = false;
			doUnlockSurvivalIAP();
			return;
		}
		else if (isShowUnlockMiniGameIAP)
		{
			isShowUnlockMiniGameIAP = false;
			doUnlockMiniGameIAP();
			return;
		}
		else if (isShowFreeBulletIAP)
		{
			isShowFreeBulletIAP = false;
			doFreeBulletIAP();
			return;
		}
		else if (isShowFreeGrenadeIAP)
		{
			isShowFreeGrenadeIAP = false;
			doFreeGrenadeIAP();
			return;
		}
		else if (isShowSuggestPage)
		{
			isShowSuggestPage = false;
			showSuggestPage();
			return;
		}

		// The back key leaves for level select before any gamepad or touch input is looked at.
		if (Paladin.Util.Utility.onBack_check())
		{
			OnButtonQuit();
			return;
		}

		// Without an input object the highlight effect stays enabled.
		bool isEnableXPlay = true;
		if(xplayInput != null)
			isEnableXPlay = xplayInput.GetKeyboardState();

		if (xplayUI != null)
		{
			xplayUI.ShowEffect(isEnableXPlay);
	
			// X activates the focused button. In row 0, index 0 is try again, 1 is store and 2 is
			// buy bullet. In row 1, index 1 is next level and any other index is quit.
			if (Paladin.Util.Utility.onXBtn_check())
			{
				if (xplayUI.Kind == 0)
				{
					if (xplayUI.Index == 0)
						OnButtonTryAgain();
					else if (xplayUI.Index == 1)
						OnButtonStore();
					else if (xplayUI.Index == 2)
						OnButtonBuyBullet(2);
				}
				else
				{
					if (xplayUI.Index == 1)
						OnButtonPlay();
					else
						OnButtonQuit(); 
				}
			}
		
			// Switches rows. Try again goes to quit. Store or buy bullet goes to next level if it
			// is enabled, otherwise to quit. From row 1, quit goes to try again, and next level
			// goes to buy bullet if it is enabled, otherwise to store.
			if (Paladin.Util.Utility.onUpArrow_check())
			{
				PlaySound((int)OTHER_SOUND_LIST.Button);
				
				if (xplayUI.Kind == 0)
				{
					if (xplayUI.Index == 0)
					{
						xplayUI.Kind  = 1;
						xplayUI.Index = 0; 
					}
					else
					{
						if (xplayUI.CheckObjectEnable(1, 1))
						{
							xplayUI.Kind  = 1;
							xplayUI.Index = 1; 
						}
						else
						{
							xplayUI.Kind  = 1;
							xplayUI.Index = 0;		
						}
					}	
				}
				else
				{
					if (xplayUI.Index == 0)
					{
						xplayUI.Kind  = 0;
						xplayUI.Index = 0; 
					}
					else if (xplayUI.Index == 1)
					{
						if (xplayUI.CheckObjectEnable(0, 2))
						{
							xplayUI.Kind  = 0;
							xplayUI.Index = 2; 
						}
						else
						{
							xplayUI.Kind  = 0;
							xplayUI.Index = 1; 
						}
					}
				}
				
				// Moves the highlight and limits left and right movement to the row just entered.
				xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
				xplayUI.SetObjectMaxIndex(xplayUI.Kind);
			}
			else if (Paladin.Util.Utility.onDownArrow_check())
			{
				PlaySound((int)OTHER_SOUND_LIST.Button);
				
				if (xplayUI.Kind == 0)
				{
					if (xplayUI.Index == 0)
					{
						xplayUI.Kind  = 1;
						xplayUI.Index = 0; 
					}
					else
					{
						if (xplayUI.CheckObjectEnable(1, 1))
						{
							xplayUI.Kind  = 1;
							xplayUI.Index = 1; 
						}
						else
						{
							xplayUI.Kind  = 1;
							xplayUI.Index = 0;		
						}
					}	
				}
				else
				{
					if (xplayUI.Index == 0)
					{
						xplayUI.Kind  = 0;
						xplayUI.Index = 0; 
					}
					else if (xplayUI.Index == 1)
					{
						if (xplayUI.CheckObjectEnable(0, 2))
						{
							xplayUI.Kind  = 0;
							xplayUI.Index = 2; 
						}
						else
						{
							xplayUI.Kind  = 0;
							xplayUI.Index = 1; 
						}
					}
				}
				
				xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
				xplayUI.SetObjectMaxIndex(xplayUI.Kind);
			}

			// The click sound plays only when the index really changed, so pressing against the
			// end of a row is silent.
			int xplayButtonIndex = 0;		
			if (Paladin.Util.Utility.onLeftArrow_check())
			{	
				xplayButtonIndex = xplayUI.Index;
				xplayUI.NextIndexShowEffectObject(false);
				if (xplayButtonIndex != xplayUI.Index)
					PlaySound((int)OTHER_SOUND_LIST.Button);
			}
			else if (Paladin.Util.Utility.onRightArrow_check())
			{
				xplayButtonIndex = xplayUI.Index;
				xplayUI.NextIndexShowEffectObject(true);
				if (xplayButtonIndex != xplayUI.Index)
					PlaySound((int)OTHER_SOUND_LIST.Button);
			}
		}
		
		// Check Touch
		int fingerCount = Input.touchCount;
		// With no finger down the claim is released, so the next touch that begins can take any
		// button.
		if (fingerCount == 0)
		{
			Reset();
		}
		else
		{
			// Only the first touch is considered, and further fingers are ignored.
			Touch touch = Input.GetTouch(0);

			if(Debug.isDebugBuild) Debug.Log("->Input.touchCount=" + Input.touchCount + ",touch.fingerId = " + touch.fingerId + ",touch.phase=" + touch.phase
			                                 + ",touch.position=" + touch.position + ",touch.deltaTime=" + touch.deltaTime);

			for (int i=0; i<pageButtons.Length; i++)
			{
				if(i == 2 && !isBuyBullet){	//儲存是購買子彈按鍵
					continue;
				}

				// A button is tested either for a new touch while none is claimed, or for the
				// claiming finger on its own button. For example, finger 3 begins on Store, so
				// lastFingerId becomes 3 and lastFocusId becomes 1. Dragging onto Quit then cannot
				// focus Quit.
				if ((lastFingerId == -1 && touch.phase == TouchPhase.Began) || 
				    (lastFingerId == touch.fingerId && lastFocusId == i))
				{
					if (Paladin.Util.Utility.onButtonFocused_check(pageButtons[i], Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
					{
						if (lastFingerId == -1 && touch.phase == TouchPhase.Began)
						{
							lastFingerId = touch.fingerId;
							lastFocusId = i;
						}
						
						if (xplayUI != null)
						{
							// Moves the gamepad highlight to the touched button so the two ways of
							// selecting agree.
							if (xplayUI.Index != xplayFocusedList[i][0] || xplayUI.Kind != xplayFocusedList[i][1])
							{
								xplayUI.SetShowEffectObject(xplayFocusedList[i][1], xplayFocusedList[i][0]);
								xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
								xplayUI.SetObjectMaxIndex(xplayFocusedList[i][1]);
							}
						}
							
						
						if(Debug.isDebugBuild) Debug.Log("GameResultHandler button focus = " + i);
						
						// A click fires only when the touch ends over the focused button. The loop
						// stops after a click, and it also stops as soon as a button is focused by
						// an ongoing touch.
						if (touch.phase == TouchPhase.Ended)
						{
							if (Paladin.Util.Utility.onButtonClicked_check(pageButtons[i], Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_NORMAL))
							{
								if(Debug.isDebugBuild) Debug.Log("GameResultHandler button click = " + i);
								switch (i)
								{
									case 0 : OnButtonTryAgain(); 	break;
									case 1 : OnButtonStore(); 		break;
									case 2 : OnButtonBuyBullet(i); 	break;
									case 3 : OnButtonQuit(); 		break;	
									case 4 : OnButtonPlay(); 		break;
								}
								break;
							}
						}
						else
						{
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Expects at least seven args. args[0] is hurts in campaign or waves in survival. args[1] over
	/// args[4] gives a percentage, args[5] is added directly to the score, and args[6] is the coin
	/// reward. After display, args[0] and args[5] are overwritten before being sent to the
	/// leaderboards, so the caller's array changes.
	/// </summary>
	public virtual void updateResults(int[] args, bool isDead)
	{
		ConstInstance.resumeDailyGiftCount();
		ConstInstance.resumeFreeCoinCount(2);

		if(ConstInstance.gameMode == GameMode.Survival)
			args[6] /= 2;

		ConstInstance.refreshFlashedComboKill();

		if (ConstInstance.buildLocal == Local.en_US) 
		{
			// The en_US label uses text, and other locales swap between image labels 0 and 7 for
			// the same purpose.
			lineTexts[0].text = (ConstInstance.gameMode == GameMode.Campaign) ? "HURT:" : "WAVES:";
		}
		else
		{
			localTextures[0].enabled = (ConstInstance.gameMode == GameMode.Campaign);
			localTextures[7].enabled = !(ConstInstance.gameMode == GameMode.Campaign);
		}
		
		float offset = 0;
		for (int i=0; i < argTexts.Length; i++)
		{
			// Writes args[0] to args[3] as raw values. Slot 1 is overwritten just below with a
			// percentage.
			argTexts[i].text = string.Empty + args[i];

			if (ConstInstance.buildLocal == Local.en_US) 
				offset = lineTexts[i].pixelOffset.x + lineTexts[i].GetScreenRect().width;
			else
				offset = localTextures[i].pixelInset.x + localTextures[i].GetScreenRect().width;

			float pixelPosX = offset + textOffset;	// 20, 45 修改文字左右跳行問題
			Vector2 v2 = argTexts[i].pixelOffset;
			v2.x = pixelPosX;
			argTexts[i].pixelOffset = v2;
		}
		
		// Division happens before rounding. For example, args[1]=7 and args[4]=9 give 700/9 = 77,
		// so the text is "77%". A zero or negative args[4] shows 0%.
		argTexts[1].text = string.Empty + ((args[4] <= 0) ? 0 : Mathf.RoundToInt(args[1] * 100 / args[4])) + "%" ;
		
		if (ConstInstance.buildLocal == Local.en_US)
		{
			if (ConstInstance.gameMode == GameMode.Campaign)
				stageTexts.text = StringLoader.getString(0) + " " + ConstInstance.getCurrentLevelString();
			else
				stageTexts.text = LevelData.Stage_Name[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]] + " Survival";
		}
		else
		{
			if (ConstInstance.gameMode == GameMode.Campaign)
			{
				stageTexts.text = " " + ConstInstance.getCurrentLevelString();	
				offset = localTextures[6].pixelInset.x + localTextures[6].GetScreenRect().width;
				float pixelPosX = offset + textOffset;	// 20, 45 修改文字左右跳行問題
				Vector2 v2 = stageTexts.pixelOffset;
				v2.x = pixelPosX;
				stageTexts.pixelOffset = v2;
			}
			else
			{
				stageTexts.enabled = false;
				// Non-English survival hides the stage text and loads the stage-name image from
				// Resources instead.
				localTextures[6].texture = (Texture2D)Resources.Load(LevelData.Stage_Name_Texture[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]], typeof(Texture2D));	
			}
		}
			
		
		// resultTextures[0] is shown for a death and [1] otherwise.
		resultTexts.texture = (isDead)? 
			resultTextures[0]:resultTextures[1];
				
		currentLevel = ConstInstance.getCurrentLevel();
				
		int[] scores = new int[4];
		int sum = 0;
		if (ConstInstance.gameMode == GameMode.Campaign)
		{
			scores[0] = Mathf.Max(0,HurtScoreUpBound - (args[0] * ScoreWeight[0]));
		}
		else
		{
			// Sums a wave series where wave k is worth 100 + 20(k-1). For example, 3 waves gives
			// (200 + 40) * 3 / 2 = 360, which is 100 + 120 + 140.
			scores[0] =(200 + (args[0] - 1) * 20) * args[0] / 2;
		}

		// This is the hit percentage times ScoreWeight[1]. For example, 77% gives 7700, and a
		// non-positive args[4] gives 0.
		scores[1] = ((args[4]) <= 0)? 0:Mathf.RoundToInt(args[1] * 100 / (args[4]))
					* ScoreWeight[1];
		scores[2] = args[5];
		// The total is the sum of the first three scores only.
		for (int i=0; i < 3; i++)
		{
			scoreTexts[i].text = string.Empty + scores[i];
			sum += scores[i];
		}
		
		scoreTexts[3].text = string.Empty + sum;
		
		int star = 0;
		// A campaign death always earns 0 stars. Survival rates 1000 for a run without death and
		// the wave count for a death. starTexture i lights when star > i, so 2 stars lights the
		// first two.
		if (ConstInstance.gameMode == GameMode.Campaign)
			star = (!isDead)? ConstInstance.updateEvaluateLevel(sum):0;
		else
			star = ConstInstance.updateEvaluateLevel((!isDead)? 1000:args[0]);
		for (int i=0; i<3; i++)
			starTexture[i].enabled = star > i;
				
		if (ConstInstance.buildLocal == Local.en_US)
			scoreTexts[4].text = StringLoader.getString(5) + ConstInstance.updateBestScore((star <= 0)? 0:sum);
		else
		{
			scoreTexts[4].text = string.Empty + ConstInstance.updateBestScore((star <= 0)? 0:sum);
			
			offset = localTextures[5].pixelInset.x + localTextures[5].GetScreenRect().width;
			float pixelPosX = offset + textOffset;	// 20, 45 修改文字左右跳行問題
			Vector2 v2 = scoreTexts[4].pixelOffset;
			v2.x = pixelPosX;
			scoreTexts[4].pixelOffset = v2;
		}
		
		// Negative rewards are clamped to 0. A campaign death shows just the number. Otherwise the
		// text ends with " +", a star icon is placed 10 pixels after it, and the bonus text is
		// placed 5 pixels after the icon.
		args[6] = Mathf.Max(0, args[6]);
		scoreTexts[5].text = (isDead && ConstInstance.gameMode == GameMode.Campaign)? string.Empty + args[6]:(args[6] + " +");
		starTexture[3].enabled = (!isDead || ConstInstance.gameMode == GameMode.Survival);
		if(!isDead || ConstInstance.gameMode == GameMode.Survival)
		{
			float starX = scoreTexts[5].pixelOffset.x + scoreTexts[5].GetScreenRect().width + 10;
			Rect starInset = starTexture[3].pixelInset;
			starInset.x = starX;
			starTexture[3].pixelInset = starInset;
		}
		
		// For example, with 2 stars and a coefficient of 50, a 45-coin reward shows "45 +", then
		// the star icon, then "100 = 145".
		int starBonus = star * ConstInstance.getEvaluateCoefficient();
		scoreTexts[6].text = (isDead && ConstInstance.gameMode == GameMode.Campaign)?
			string.Empty:(starBonus + " = " + (args[6] + starBonus));	
		if(!isDead || ConstInstance.gameMode == GameMode.Survival)
		{
			float bonusX = starTexture[3].pixelInset.x + starTexture[3].GetScreenRect().width + 5;
			Vector2 bonusOffset = scoreTexts[6].pixelOffset;
			bonusOffset.x = bonusX;
			scoreTexts[6].pixelOffset = bonusOffset;
		}
		
		// This method is empty here and is virtual, so a subclass can override it to adjust
		// positions.
		calcFieldPosition();
		

		// Progress and unlocks are recorded only for a run without death, or for a survival run
		// that earned stars.
		if ((!isDead || (ConstInstance.gameMode == GameMode.Survival && star > 0)))
		{
			unlockPop = ConstInstance.updateLevelProgress();
			isStageChanged = unlockPop[3] == 1;
		}

		Vector2 next = ConstInstance.getNextLevel();
		// The next-level button appears only when a next level exists and passes the version
		// check. Otherwise its text is cleared and InitUI makes it unselectable.
		if(next != Vector2.zero && ConstInstance.VersionLevelCheck((int)next.x))
		{
			nextButtonText.text = ConstInstance.getNextLevelString();
			buttonTextures[4].enabled = true;
			isShowNextLevel = true;
		}
		else
		{
			buttonTextures[4].enabled = false;
			nextButtonText.text = string.Empty;
		}

		isBuyBullet = ConstInstance.updateEquipmentInfo();
		buttonTextures[2].color = (isBuyBullet)? Paladin.Util.ConstParameter.COLOR_NORMAL:Paladin.Util.ConstParameter.COLOR_DISABLED;

		// The reward and star bonus are credited before args is repurposed. args[0] becomes whole
		// seconds since the level loaded, and args[5] becomes 1 for a win or 0 for a death.
		ConstInstance.updatePlayerMoney(args[6] + starBonus);
		args[0] = (int) Time.timeSinceLevelLoad;
		args[5] = (isDead)? 0:1;
		ConstInstance.updateLeaderBoards(args);
		ConstInstance.checkAchievements();

		// Each campaign win lowers currentPassingCount, and checkRatingPopUp offers rating once
		// the count reaches 0.
		if (!isDead && ConstInstance.gameMode == GameMode.Campaign)
		{
			ConstInstance.currentPassingCount--;
			ConstInstance.storeData(StoreDataType.Rating, true);
		}

		// Saves locally first and then pushes to the cloud, after all the progress, money and
		// leaderboard updates above.
		ConstInstance.writeFile();
				
		ConstInstance.setCloudData();

		if (ConstInstance.useVELNENO_IAP)
		{
			// On a death that is not a quit, a suggestion page is queued if checkSuggestItem finds
			// something to suggest.
			if (isDead && !gameControl.isQuit())
			{
				SuggestItemHandler.setDisplayMode(false);
				isShowSuggestPage = SuggestItemHandler.checkSuggestItem();
			}
			
			if(Debug.isDebugBuild) Debug.LogWarning("遊戲模式="+ConstInstance.gameMode);
			if(Debug.isDebugBuild) Debug.LogWarning("目前關卡="+ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]);
			if(Debug.isDebugBuild) Debug.LogWarning("評價星等="+star);
			if(Debug.isDebugBuild) Debug.LogWarning("生存關卡解鎖狀態="+ConstInstance.MainLevelData[(int)MainLevelDataType.Survival][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]]);
			// A campaign win offers to unlock survival for this stage if it is still locked.
			// Otherwise it offers the first locked mini-game, whose product is the base index plus
			// the mini-game index.
			if( ConstInstance.gameMode == GameMode.Campaign && (!isDead))
			{
				if(ConstInstance.MainLevelData[(int)MainLevelDataType.Survival][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]]== 0)
				{
					isShowUnlockSurvivalIAP = true;
					iapIndex = IAPData.Item_VELNENO_UnlockSurvival1 + ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode];
					if(Debug.isDebugBuild) Debug.LogWarning("GameResultHandler isShowUnlockSurvivalIAP="+ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]);
				}
				else
				{	
					for (int i = 0; i < ConstInstance.MainLevelData[(int)MainLevelDataType.Unlock].Length; i++)
					{
						if(ConstInstance.MainLevelData[(int)MainLevelDataType.Unlock][i]== 0)
						{
							isShowUnlockMiniGameIAP = true;
							iapIndex = IAPData.Item_VELNENO_UnlockMiniGame1 + i;
							if(Debug.isDebugBuild) Debug.LogWarning("GameResultHandler isShowUnlockMiniGameIAP="+i);
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Pauses Update so page input is ignored while the confirm page is open, then finds the
	/// confirm handler by scene search and caches it for the other prompts. The next three methods
	/// follow the same steps with a different confirm type and product.
	/// </summary>
	public virtual void doUnlockSurvivalIAP()
	{
		if(Debug.isDebugBuild) Debug.LogWarning("GameResultHandler doUnlockSurvivalIAP");
		setPause(true);

		if(iapConfirmHandler == null)
			iapConfirmHandler = (IAPConfirmHandler2)FindObjectOfType(typeof(IAPConfirmHandler2));
		if(iapConfirmHandler == null)
		{
			if(Debug.isDebugBuild) Debug.LogError("找不到 IAPConfirmHandler 物件");
		}
		else
			showIAPConfirm((int)IAPConfirmType2.UnlockSurvival, iapIndex);
	}

	public virtual void doUnlockMiniGameIAP()
	{
		if(Debug.isDebugBuild) Debug.LogWarning("GameResultHandler doUnlockMiniGameIAP");
		setPause(true);

		if(iapConfirmHandler == null)
			iapConfirmHandler = (IAPConfirmHandler2)FindObjectOfType(typeof(IAPConfirmHandler2));
		if(iapConfirmHandler == null)
		{
			if(Debug.isDebugBuild) Debug.LogError("找不到 IAPConfirmHandler 物件");
		}
		else
			showIAPConfirm((int)IAPConfirmType2.UnlockMiniGame, iapIndex);
	}

	public virtual void doFreeBulletIAP()
	{
		if(Debug.isDebugBuild) Debug.LogWarning("GameResultHandler doFreeBulletIAP");
		setPause(true);
		
		if(iapConfirmHandler == null)
			iapConfirmHandler = (IAPConfirmHandler2)FindObjectOfType(typeof(IAPConfirmHandler2));
		if(iapConfirmHandler == null)
		{
			if(Debug.isDebugBuild) Debug.LogError("找不到 IAPConfirmHandler 物件");
		}
		else
			showIAPConfirm((int)IAPConfirmType2.FreeBullets, IAPData.Item_Idx_FreeBullets);
	}

	public virtual void doFreeGrenadeIAP()
	{
		if(Debug.isDebugBuild) Debug.LogWarning("GameResultHandler doFreeGrenadeIAP");
		setPause(true);
		
		if(iapConfirmHandler == null)
			iapConfirmHandler = (IAPConfirmHandler2)FindObjectOfType(typeof(IAPConfirmHandler2));
		if(iapConfirmHandler == null)
		{
			if(Debug.isDebugBuild) Debug.LogError("找不到 IAPConfirmHandler 物件");
		}
		else
			showIAPConfirm((int)IAPConfirmType2.FreeGrenade, IAPData.Item_Idx_FreeGrenades);
	}

	// The confirm page answers through onIAPConfirmResult; a purchase that is not made leaves everything as it was.
	public virtual void showIAPConfirm(int frameType, int iapIdx)
	{
		iapIndex = iapIdx;
		// The callback is set before the page opens, so the page's answer comes back to this
		// handler.
		iapConfirmHandler.onIAPConfirmResult = onIAPConfirmResult;
		StartCoroutine(iapConfirmHandler.showPage(true, frameType, iapIdx));
	}

	public virtual void onIAPConfirmResult(bool clickBuy)
	{
		// The callback is cleared first, so it fires once per request.
		iapConfirmHandler.onIAPConfirmResult = null;
		if(clickBuy)
			StartCoroutine(doIAPPurchase());
		else
			setPause(false);
	}

	/// <summary>
	/// Waits for the purchase coroutine to finish and applies the item only if the purchase
	/// succeeded. In both cases Update resumes afterwards.
	/// </summary>
	public virtual IEnumerator doIAPPurchase()
	{
		yield return StartCoroutine(IAPData.instance.doItemPurchase(iapIndex));
		if(IAPData.instance.isPurchaseSucceeded())
			IAPData.instance.PurchaseWork(iapIndex);
		setPause(false);
	}

	/// <summary>
	/// Only mode slots 0 to 2 are checked, and slot 3 is the stage-change marker. Stamping
	/// WaitPopUpTime delays the pop-up by PopUpHandleTime.
	/// </summary>
	public virtual void checkUnlockPopUp()
	{
		for(int i=0; i<3; i++)
		{
			if(unlockPop[i] != -1)
			{
				if(Debug.isDebugBuild) Debug.Log("GameResultHandler unlock mode=" + i + ",stage=" + unlockPop[i]);
				isShowUnlockPop = true;
				WaitPopUpTime = Time.realtimeSinceStartup;
				return;
			}
		}
		isShowUnlockPop = false;
	}

	/// <summary>
	/// Queues the rating pop-up once no rating bonus has been given and the win count has run down
	/// to zero. It never clears the flag.
	/// </summary>
	public virtual void checkRatingPopUp()
	{
		if(ConstInstance.isNoRating)	return;
		
		if (ConstInstance.hasRatingBonus == 0 && ConstInstance.currentPassingCount <= 0)
		{
			isShowRatingPop = true;
			WaitPopUpTime = Time.realtimeSinceStartup;
		}
	}

	public virtual void calcFieldPosition()
	{
	}

	/// <summary>
	/// Hides the ad and resets the game state before any scene change.
	/// </summary>
	public virtual void resetHandler()
	{
		Reset();
		showAD(false);
		gameControl.reset();
	}

	/// <summary>
	/// Pauses first so Update does nothing more during the load. If items are to be suggested, it
	/// fades to the suggestion scene; otherwise it reloads the current scene.
	/// </summary>
	public virtual void OnButtonTryAgain()
	{
		isPause = true;
		
		resetHandler();
		PlaySound((int)OTHER_SOUND_LIST.Button);
		
		if (ConstInstance.useVELNENO_IAP)
			SuggestItemHandler.setDisplayMode(true);
		if(ConstInstance.useVELNENO_IAP && SuggestItemHandler.checkSuggestItem())
		{
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("SuggestPage", 0.5f);
		}
		else
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	public virtual void OnButtonPlay()
	{
		isPause = true;
		
		if(xplayUI != null)
			xplayUI.Release();
		
		resetHandler();
		PlaySound((int)OTHER_SOUND_LIST.Button);

		// Advances the level index before deciding where to go, so the scene name is read from the
		// table for the new level. The code fades when the scene differs and reloads directly when
		// it is the same.
		ConstInstance.setLevelIndex(ConstInstance.getNextLevel());

		if (ConstInstance.useVELNENO_IAP)
			SuggestItemHandler.setDisplayMode(true);
		if(ConstInstance.useVELNENO_IAP && SuggestItemHandler.checkSuggestItem())
		{
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("SuggestPage", 0.5f);
		}
		else
		{
			if(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]] != Application.loadedLevelName)
				ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(
					ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]], 0.5f);
			else
				Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	/// <summary>
	/// Unlike the other buttons, this plays the back sound. It fades to level select.
	/// </summary>
	public virtual void OnButtonQuit()
	{
		isPause = true;
		
		if(xplayUI != null)
			xplayUI.Release();		
			
		resetHandler();
		PlaySound((int)OTHER_SOUND_LIST.Back);
		
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect", 0.5f);
	}	
	
	/// <summary>
	/// Stays in the scene and opens the in-game store. It resets the button's color so it is not
	/// left highlighted, and hides the page while keeping the ad, which also pauses Update.
	/// </summary>
	public virtual void OnButtonBuyBullet(int i)
	{
		Reset();
		PlaySound((int)OTHER_SOUND_LIST.Button);
		
		gameStoreHandler.showGameStore(true);

		pageButtons[i].reset(Paladin.Util.ConstParameter.COLOR_NORMAL);
		
		showGameResult(false, true);
	}
		
	public virtual void OnButtonStore()
	{
		isPause = true;
		
		if(xplayUI != null)
			xplayUI.Release();		
			
		resetHandler();
		PlaySound((int)OTHER_SOUND_LIST.Button);
		
		// This flag tells the store menu that it was opened from a game.
		ConstInstance.openStorefromGame = true;
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("StoreMenu", 0.5f);
	}

	/// <summary>
	/// Does nothing when Awake found no suggestion handler. Otherwise it shows and fills that page
	/// and hides this one while keeping the ad.
	/// </summary>
	public virtual void showSuggestPage()
	{
		Reset();

		if(suggestItemHandler != null)
		{
			suggestItemHandler.showPage(true);
			suggestItemHandler.updateInfo();

			showGameResult(false, true);
		}
	}
		
	/// <summary>
	/// Rebuilds the gamepad grid: row 0 is try again, store and buy bullet, and row 1 is quit and
	/// next. Disabled colors are kept, buy bullet is selectable only when not disabled, and next
	/// only when enabled. Focus starts on next if it is shown, otherwise on try again.
	/// </summary>
	public virtual void InitUI()
	{
		if(xplayUI != null)
		{
			xplayUI.Init();
			for (int i=0; i < buttonTextures.Length; i++)
				if(buttonTextures[i].color != Paladin.Util.ConstParameter.COLOR_DISABLED) 
					buttonTextures[i].color = Paladin.Util.ConstParameter.COLOR_NORMAL;
					
			xplayUI.Add(buttonTextures[0].gameObject, 0, 0);
			xplayUI.Add(buttonTextures[1].gameObject, 0, 1);
			xplayUI.Add(buttonTextures[2].gameObject, 0, 2, (buttonTextures[2].color == Paladin.Util.ConstParameter.COLOR_DISABLED)?false:true);
			xplayUI.Add(buttonTextures[3].gameObject, 1, 0);
			xplayUI.Add(buttonTextures[4].gameObject, 1, 1, buttonTextures[4].enabled);
	
			xplayUI.SetObjectMaxKind();
			
			if(buttonTextures[4].enabled)
			{	
				xplayUI.SetObjectMaxIndex(1);
				xplayUI.SetShowEffectObject(1, 1);
			}
			else
			{
				xplayUI.SetObjectMaxIndex(0);
				xplayUI.SetShowEffectObject(0, 0);
			}
		}			
	}
	
	public virtual void setPause(bool pause)	{	isPause = pause;	}

	/// <summary>
	/// Badge 0 lights if any of the first four gun states is new, so the returned array needs at
	/// least four entries. Slot 0 is then reused to hold the bullet reminder for badge 1.
	/// </summary>
	public virtual void updateNewGUITexture()
	{
		bool[] isNew = ConstInstance.getGunRemindState();	//有新的武器狀態回傳
		if(newGUITextures[0] != null)
		{
			if(isNew[0] || isNew[1] || isNew[2] || isNew[3])
				newGUITextures[0].enabled = true;
			else
				newGUITextures[0].enabled = false;
		}
		else
			if(Debug.isDebugBuild) Debug.LogError("newGUITextures is Empty!");

		isNew[0] = ConstInstance.checkBuyBulletRemind();
		if(newGUITextures[1] != null)
			newGUITextures[1].enabled = isNew[0];
		else
			if(Debug.isDebugBuild) Debug.LogError("newGUITextures is Empty!");
	}
}
