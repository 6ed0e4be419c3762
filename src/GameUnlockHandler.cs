/*
 * Shows an unlock notice with a stage thumbnail and the game mode and stage names, opened over one
 * of three result pages. setDisplayData must run first: it records which result page called it,
 * hides that page and fills in the thumbnail and names. showPage activates the notice and, when
 * the XperiaPlay UI object exists, registers the quit button as its only selectable entry.
 * Quitting by the back key, the X button or a click hides the notice and restores the stored
 * result page, which then runs its checkUnlockPopUp.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class GameUnlockHandler : MonoBehaviour {
   
	public GUITexture texture_thumb;
	
	public GUIText text_GameMode;
	public GUIText text_StageName;
   	
   	public GUITexture texture_GameMode;
	public GUITexture texture_StageName;
	
	public GUITexture quitTexture;
	
	private CustomButton quitButton;
   	
   	/// <summary>
   	/// Either of these may be null, and each use checks before calling.
   	/// </summary>
   	protected XperiaPlayInput xplayInput;
   	protected XperiaPlayUI xplayUI;
	private InputControl playSoundScript;
	
	private OptionMode prePageOption;
	/// <summary>
	/// Stored as object and cast back according to prePageOption in OnButtonQuit.
	/// </summary>
	private object prePageHandler;
   	
	void Awake() {
   		quitButton = new CustomButton( quitTexture );
      	xplayInput = ConstInstance.GetXPlayInputObject();
      	xplayUI = ConstInstance.GetXPlayUIObject();
	}
	
	void Start() {
		GameObject player = GameObject.FindWithTag("Player");
		playSoundScript = player.GetComponentInChildren(typeof(InputControl)) as InputControl;
		
		if (playSoundScript == null && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!");

	}

	public void PlaySound(int idx) {
		if (playSoundScript != null) playSoundScript.PlayOtherSound( idx );
	}

	public void setDisplayData( GameObject gameObject, OptionMode mode, int gameMode, int stage ) {
		prePageOption = mode;
		// The calling page is hidden here and shown again by OnButtonQuit; a mode outside these
		// three leaves prePageHandler unchanged.
		switch( prePageOption ) {
		case OptionMode.GamePage:
			prePageHandler = gameObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler;
			(prePageHandler as GameResultHandler).showGameResult(false, true);
			break;
		case OptionMode.SmallGamePage1:
			prePageHandler = gameObject.GetComponent(typeof(SmallGameResultHandler)) as SmallGameResultHandler;
			(prePageHandler as SmallGameResultHandler).showGameResult(false, true);
			break;
		case OptionMode.SmallGamePage2:
			prePageHandler = gameObject.GetComponent(typeof(SmallGameResultHandler2)) as SmallGameResultHandler2;
			(prePageHandler as SmallGameResultHandler2).showGameResult(false, true);
			break;
		}
		
		//unlock texture
		texture_thumb.texture = Resources.Load("GUI/btn_stage_"+ GameLevelSelect.MainLevelEnableTexture[gameMode][stage], typeof(Texture2D) ) as Texture2D;
		// English builds show the names as text and other builds show them as images, so only one
		// of each pair is enabled.
		text_GameMode.enabled = ( ConstInstance.buildLocal == Local.en_US );
		text_StageName.enabled = ( ConstInstance.buildLocal == Local.en_US );
		texture_GameMode.enabled = !( ConstInstance.buildLocal == Local.en_US );
		texture_StageName.enabled = !( ConstInstance.buildLocal == Local.en_US );
		
		if( ConstInstance.buildLocal == Local.en_US ) {
			text_GameMode.text = LevelData.GameMode_Name[ gameMode ];
			text_StageName.text = LevelData.Stage_Name[ gameMode ][ stage ];
		} else {
			texture_GameMode.texture = Resources.Load(LevelData.GameMode_Name_Texture[ gameMode ], typeof(Texture2D) ) as Texture2D;
			texture_StageName.texture = Resources.Load(LevelData.Stage_Name_Texture[ gameMode ][ stage ], typeof(Texture2D) ) as Texture2D;
		}
	}
	
	//page
	public void showPage( bool isShow ) {
   		gameObject.SetActiveRecursively(isShow);
   		
   		// The quit button is reset to its normal colour and registered at index 0 as the
   		// XperiaPlay UI's only object.
   		if( isShow == true && xplayUI != null ) {
   			//for XperiaPlay...
   			quitTexture.color = ConstParameter.COLOR_NORMAL;
   			xplayUI.Init();
      		xplayUI.Add(quitTexture.gameObject, 0, 0);
      		
      		xplayUI.SetObjectMaxKind();
      		xplayUI.SetObjectMaxIndex(0);
      		xplayUI.SetShowEffectObject(0,0);
   		}
   	}
   	
   	//Update...
   	void Update() {
   		// The back key quits at once; otherwise the keyboard state defaults to true when there is
   		// no XperiaPlay input.
   		if (Utility.onBack_check ()) {
   			OnButtonQuit();
   		} else {
   			bool xplayHasKeyboard = true;
   			if (xplayInput != null) xplayHasKeyboard = xplayInput.GetKeyboardState();
   			
   			if (xplayUI != null) {
   				xplayUI.ShowEffect(xplayHasKeyboard);
   				
   				//XperiaPlay xBtn
   				if (Utility.onXBtn_check() && xplayUI.Index == 0) OnButtonQuit();
   			}
   			
   			if( Utility.onButtonFocused_check( quitButton, ConstParameter.COLOR_NORMAL , ConstParameter.COLOR_FOCUSED ) ) {
   				// Touch focus moves the XperiaPlay highlight back to the quit button when it is
   				// somewhere else.
   				if (xplayUI != null && xplayUI.Index != 0) {
   					xplayUI.SetShowEffectObject(0,0);
   					xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
   					xplayUI.SetObjectMaxIndex(0);
   				}
   				
   				if( Utility.onButtonClicked_check( quitButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED ) )
   					OnButtonQuit();
   			}
   		}
   	}
   	
   	public void OnButtonQuit() {
		PlaySound( (int)OTHER_SOUND_LIST.Back );
   		// Order of steps: release the XperiaPlay UI, reset the button, hide this page, then show
   		// the stored result page and let it check for further unlock pop-ups.
   		if (xplayUI != null) xplayUI.Release();
   		quitButton.reset( ConstParameter.COLOR_NORMAL );
   		showPage( false );
   		switch( prePageOption ) {
   		case OptionMode.GamePage:
   			(prePageHandler as GameResultHandler).showGameResult(true, true);
   			(prePageHandler as GameResultHandler).checkUnlockPopUp();
   			break;
   		case OptionMode.SmallGamePage1:
   			(prePageHandler as SmallGameResultHandler).showGameResult(true, true);
   			(prePageHandler as SmallGameResultHandler).checkUnlockPopUp();
   			break;
   		case OptionMode.SmallGamePage2:
   			(prePageHandler as SmallGameResultHandler2).showGameResult(true, true);
   			(prePageHandler as SmallGameResultHandler2).checkUnlockPopUp();
   			break;
   		}
   	}
}
