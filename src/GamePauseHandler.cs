/*
 * Runs the in-game pause menu with Resume, Option and Quit entries. Awake takes GameControl and
 * GameOptionHandler from the assigned objects and wraps the three textures in CustomButton, and
 * Start finds the sound script on the Player-tagged object. showGamePause turns the menu and its
 * ads on or off, and registers the textures with xplayUI in rows 0 to 2. Each frame, Update first
 * checks the back key, then keyboard navigation through xplayUI, then touch focus and clicks, and
 * all of these lead to the three OnButton handlers. Resume and Quit go through GameControl, while
 * Option hides this menu and opens the option page.
 */
using UnityEngine;
using Paladin.Util;
using Paladin.GUI;

[System.Serializable]
public class GamePauseHandler : MonoBehaviour{

    // Resume Texture
    public GUITexture resumeTexture;
    // Option Texture
    public GUITexture optionTexture;
    // Quit Texture
    public GUITexture quitTexture;
    
    // Resume Button
    private CustomButton resumeButton;
    // Option Button
    private CustomButton optionButton;
    // Quit Button
    private CustomButton quitButton;
    
    /// <summary>
    /// Must carry a GameControl component, because Awake reads it and the handlers call it without
    /// a null check.
    /// </summary>
    public GameObject mainObject;
    
    // Game Control
    private GameControl gameControl;
    /// <summary>
    /// Must carry a GameOptionHandler, which Awake reads.
    /// </summary>
    public GameObject gameOptionObject;
    
    private GameOptionHandler gameOptionHandler;

    // Xperia Play
    protected XperiaPlayInput xplayInput;
    protected XperiaPlayUI xplayUI;

    /// <summary>
    /// Holds whichever ad viewer class showAD picks on its first call, so it is typed as object.
    /// </summary>
    private object adViewer;
    private InputControl playSoundScript;
    /// <summary>
    /// Starts false, so the first pause shown on that channel does not make the platform pause
    /// call.
    /// </summary>
    private bool canShowAD = false;

    public virtual void Awake() {

        gameControl = mainObject.GetComponent(typeof(GameControl)) as GameControl;
        gameOptionHandler = gameOptionObject.GetComponent(typeof(GameOptionHandler)) as GameOptionHandler;

        // The page is shown and then hidden, so it ends up hidden after Awake.
        gameOptionHandler.showPage(true);
        gameOptionHandler.showPage(false);

        resumeButton = new CustomButton(resumeTexture);
        optionButton = new CustomButton(optionTexture);
        quitButton = new CustomButton(quitTexture);


        // Either object may be null, and every later use checks for that.
        this.xplayInput = ConstInstance.GetXPlayInputObject();
        this.xplayUI = ConstInstance.GetXPlayUIObject();
    }
    
    public virtual void Start(){
        GameObject player = GameObject.FindWithTag("Player");
        // If InputControl is missing, playSoundScript stays null, so PlaySound does nothing and a
        // debug build logs a message.
        playSoundScript = 	(InputControl)player.GetComponentInChildren(typeof(InputControl));
        if (playSoundScript == null && Debug.isDebugBuild)  Debug.Log(" InputControl is Empty!!");
    }
    
    public virtual void PlaySound(int idx){
        if (playSoundScript != null)
            playSoundScript.PlayOtherSound(idx);
    }
    
    public virtual void  showGamePause( bool isShow  ){
        // Turns this object and its children on or off, and the ads follow the same flag.
        gameObject.SetActiveRecursively(isShow);
        showAD(isShow);

        if (isShow) {

             if (xplayUI != null) {

                 // Resets the colors so a highlight left over from the last showing does not
                 // remain.
                 resumeTexture.color = ConstParameter.COLOR_NORMAL;
                 optionTexture.color = ConstParameter.COLOR_NORMAL;
                 quitTexture.color = ConstParameter.COLOR_NORMAL;

                xplayUI.Init();
                // The rows 0, 1 and 2 given here match the Index values that Update maps to
                // Resume, Option and Quit.
                xplayUI.Add(resumeTexture.gameObject, 0, 0);
                xplayUI.Add(optionTexture.gameObject, 0, 1);
                xplayUI.Add(quitTexture.gameObject, 0, 2);
                xplayUI.SetObjectMaxKind();
                
                xplayUI.SetObjectMaxIndex(0);
                // Puts the selection on the Resume row.
                xplayUI.SetShowEffectObject(0, 0);
             }


            // The else belongs to the inner if, so the first showing only sets canShowAD and every
            // later showing calls the platform pause.
            if (ConstInstance.VELNENO_BaiDu_Channel)
                if (canShowAD)  UnionBillingAndroid.Instance.DKPlatformGamePause();
                else  canShowAD = true;

        }

    }
    
    public virtual void showAD( bool isShow ){



        // The first true flag, checked in this order, decides the viewer type. If no flag is set,
        // adViewer stays null and the method does nothing.
        if (adViewer == null) 
            if(ConstInstance.useAdMob) adViewer = new AdMobViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
            else if (ConstInstance.useAdwo) adViewer = new AdwoViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
            else if (ConstInstance.useUmeng) adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal,false);
            else if (ConstInstance.useDianJinOfferBanner) adViewer = new DianJinViewer();


        // The cast uses the same flag order as the creation above, so it matches the type that was
        // built as long as the flags do not change.
        if (adViewer != null)
            if (ConstInstance.useAdMob) (adViewer as AdMobViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
            else if (ConstInstance.useAdwo) (adViewer as AdwoViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
            else if (ConstInstance.useUmeng) (adViewer as UmengViewer).setupAds(isShow, 81,ConstInstance.showAdMobDebug);
            else if (ConstInstance.useDianJinOfferBanner) (adViewer as DianJinViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
    }
    
    public virtual void Update(){

        // The back key takes priority, and that frame skips navigation and touch.
        if (Utility.onBack_check()) {

            PlaySound((int)OTHER_SOUND_LIST.Button);
            gameControl.showPauseMenu(false);

        } else {

            // Xperia Play
            bool keyBoardState = true;
            // Without xplayInput, the keyboard state defaults to true.
            if ( xplayInput != null){
                keyBoardState = xplayInput.GetKeyboardState();
            }

            if ( xplayUI != null ) {

                xplayUI.ShowEffect( keyBoardState );


                if (Utility.onXBtn_check()) {
                    if (xplayUI.Index == 0) {

                        OnButtonResume();

                    } else  if (xplayUI.Index == 1) {

                        OnButtonOption();

                    } else  if (xplayUI.Index == 2) {

                        OnButtonQuit();


                    }

                } 

                // Up and down are exclusive, so one frame moves the selection at most one step.
                if (Utility.onUpArrow_check()) {

                    PlaySound((int)OTHER_SOUND_LIST.Button);
                    xplayUI.NextIndexShowEffectObject( false );

                } 
                else if (Utility.onDownArrow_check()) {

                    PlaySound((int)OTHER_SOUND_LIST.Button);
                    xplayUI.NextIndexShowEffectObject( true );

                } 

            }

            // touch focused
            if ( Utility.onButtonFocused_check(
                this.resumeButton, 
                ConstParameter.COLOR_NORMAL, 
                ConstParameter.COLOR_FOCUSED )) {

                // Touch focus moves the xplayUI selection to this button's row so keyboard and
                // touch agree, but only when the selection differs.
                if ( xplayUI != null && xplayUI.Index != 0) {
                    xplayUI.SetShowEffectObject(0, 0);
                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                    xplayUI.SetObjectMaxIndex(0);
                }




                // A click counts only while the button is focused. The else-if chain handles at
                // most one button per frame, with Resume checked first.
                if ( Utility.onButtonClicked_check(
                    this.resumeButton, 
                    ConstParameter.COLOR_FOCUSED, 
                    ConstParameter.COLOR_CLICKED)) {

                   
                    OnButtonResume();
                }

            } else if ( Utility.onButtonFocused_check(
                this.optionButton, 
                ConstParameter.COLOR_NORMAL, 
                ConstParameter.COLOR_FOCUSED )) {



                if ( xplayUI != null  && xplayUI.Index != 1) {
                    xplayUI.SetShowEffectObject(0, 1);
                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                    xplayUI.SetObjectMaxIndex(0);
                }

                if ( Utility.onButtonClicked_check(
                    this.optionButton, 
                    ConstParameter.COLOR_FOCUSED, 
                    ConstParameter.COLOR_CLICKED)) {
                    
                   
                   OnButtonOption();
                }

            } else if ( Utility.onButtonFocused_check(
                this.quitButton, 
                ConstParameter.COLOR_NORMAL, 
                ConstParameter.COLOR_FOCUSED )) {

                if ( xplayUI != null  && xplayUI.Index != 2) {
                    xplayUI.SetShowEffectObject(0, 2);
                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                    xplayUI.SetObjectMaxIndex(0);
                }

                if ( Utility.onButtonClicked_check(
                    this.quitButton, 
                    ConstParameter.COLOR_FOCUSED, 
                    ConstParameter.COLOR_CLICKED)) {
                   

                   OnButtonQuit();
                }
            }
        }
    }

    /// <summary>
    /// The quit sound plays and xplayUI is released before GameControl.setQuit is called.
    /// </summary>
    public virtual void OnButtonQuit() {

        PlaySound((int)OTHER_SOUND_LIST.Back);
        if ( xplayUI != null ) {
            xplayUI.Release();
        }
        gameControl.setQuit();
    }
    
    public virtual void OnButtonOption() {
        
        PlaySound((int)OTHER_SOUND_LIST.Button);
        // Hides this menu and its ads before showing the option page, and passes this object with
        // GamePage mode to setDisplayData.
        showGamePause(false);
        gameOptionHandler.showPage(true);
        gameOptionHandler.setDisplayData(this.gameObject , OptionMode.GamePage);
    }

    public virtual void OnButtonResume() {
        
        PlaySound((int)OTHER_SOUND_LIST.Button);
        // Resumes the same way as the back key.
        gameControl.showPauseMenu(false);
    }
}
