/*
 * Runs the in-level store panel shown from the game result screen. showGameStore packs the
 * player's equipped items into up to three item groups, shows money and the next and menu buttons,
 * and rebuilds an XperiaPlayUI grid for gamepad navigation. While isPause is false, Update reads
 * back, X, the arrow keys and pointer focus or clicks each frame, moves the highlight between
 * three rows of cells, and dispatches to the buy, play, quit, store or free-item handlers. Each
 * exit path sets isPause, releases the grid and saves player data through storeData before it
 * loads a scene or returns to the result screen. Free bullet and grenade purchases go straight to
 * IAPData, or first through an IAPConfirmHandler2 page whose callback is set and then cleared
 * around the result, and both flows share the iapIdx field.
 */
using UnityEngine;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class GameStoreHandler : MonoBehaviour
{
    public GameObject uiPanel;
    /// <summary>
    /// Filled in order by showGameStore, one group per shown equipment slot; GameStoreScripts holds
    /// the item script of each filled group at the same index, and Update only buys on a group that
    /// is still active.
    /// </summary>
    public GameObject[] ItemGroups = new GameObject[3];
    GameStoreItemInfo[] GameStoreScripts = new GameStoreItemInfo[3];
    
    public GUITexture menuTexture;
    public GUITexture nextTexture;
    public GUIText nextButtonText;
    public GUIText board_money;
    public GUITexture storeTexture;
    
    private CustomButton menuButton;
    private CustomButton nextButton;
    private CustomButton storeButton;
    
    public GameObject mainObject;
    private GameControl gameControl;
    private GameResultHandler gameResultHandler;
    private PlayerInfo playerInfo;
    
    private int currentMoney;
    /// <summary>
    /// Plays button and back sounds; it is found on the Player object in Start and may be missing.
    /// </summary>
    private InputControl playSoundScript;
    
    /// <summary>
    /// Both may be null. Every use checks first, and when xplayUI is null no grid is built and only
    /// pointer input is handled.
    /// </summary>
    protected XperiaPlayInput xplayInput;
    protected XperiaPlayUI xplayUI;
    
    /// <summary>
    /// Starts true, so Update ignores all input until showGameStore(true) runs. Each exit path and
    /// each purchase sets it true again, and a finished or cancelled purchase sets it back to
    /// false.
    /// </summary>
    private bool isPause = true;
    
    public IAPConfirmHandler2 iapConfirm;
    /// <summary>
    /// Product index of the purchase in progress. doFreeBulletIAP or doFreeGrenadeIAP sets it, and
    /// the purchase coroutines read it after the confirm page. Both flows share it, and because
    /// isPause stays true during a flow, Update cannot start the other one.
    /// </summary>
    public int iapIdx;
    
    public GUITexture freeBulletTexture;
    public GUITexture freeGrenadeTexture;
    
    /// <summary>
    /// Left null when the free item is not offered, either because useIAPStore is off or because
    /// the player already owns that item.
    /// </summary>
    private CustomButton freeBulletButton;
    private CustomButton freeGrenadeButton;
    
    public virtual void Awake()
    {
        // GameControl lives on mainObject; every scene change below resets it first.
        gameControl = mainObject.GetComponent(typeof(GameControl)) as GameControl;
        
        // The result handler is found by tag; without it only a debug-build error is logged.
        GameObject resultObject = GameObject.FindWithTag("Tag_GameResult");
        if (resultObject)
        {
            gameResultHandler = resultObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler;
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogError("找不到 GameResultObject 物件");
        }
        
        // Menu, next and store buttons always exist, unlike the two free-item buttons.
        menuButton = new CustomButton(menuTexture);
        nextButton = new CustomButton(nextTexture);
        storeButton = new CustomButton(storeTexture);
        
        // With useIAPStore, a free-item button is built only when the player does not own that
        // item yet. In every other case the texture is only hidden, so the focus checks in Update
        // receive a null button.
        if (ConstInstance.useIAPStore)
        {
            if (!ConstInstance.playerInfo.freeBullet)
            {
                freeBulletButton = new CustomButton(freeBulletTexture);
            }
            else
            {
                freeBulletTexture.enabled = false;
            }
            
            if (!ConstInstance.playerInfo.freeGrenade)
            {
                freeGrenadeButton = new CustomButton(freeGrenadeTexture);
            }
            else
            {
                freeGrenadeTexture.enabled = false;
            }
        }
        else
        {
            freeBulletTexture.enabled = false;
            freeGrenadeTexture.enabled = false;
        }
        
        // The free-item checks above read ConstInstance.playerInfo directly, before this field is
        // assigned.
        playerInfo = ConstInstance.getPlayerInfo();
        
        xplayInput = ConstInstance.GetXPlayInputObject();
        xplayUI = ConstInstance.GetXPlayUIObject();
    }
    
    public virtual void Start()
    {
        GameObject player = GameObject.FindWithTag("Player");
        // InputControl is taken from a child of the Player-tagged object; PlaySound does nothing
        // if it is missing.
        playSoundScript = player.GetComponentInChildren(typeof(InputControl)) as InputControl;
        if(playSoundScript == null && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!");
    }

    public virtual void PlaySound(int idx)
    {
        if(playSoundScript != null)
        {
            playSoundScript.PlayOtherSound(idx);
        }
    }
    
    public virtual void showGameStore(bool isShow)
    {
        // Opening the store enables input and closing it disables it; the panel follows the same
        // flag.
        isPause = !isShow;
        
        uiPanel.SetActive(isShow);
        
        int i = 0;
        int j = 0;
        
        if(isShow)
        {
            // Without a next level the next button is hidden, and the grid below marks cell (1,1)
            // with the same flag so navigation can skip it.
            if(!gameResultHandler.isShowNextLevel)
            {
                nextTexture.gameObject.SetActive(false);
            }
            else
            {
                nextButtonText.text = ConstInstance.getNextLevelString();
            }
            
            // Packs equipped slots into groups in order, skipping empty slots (-1) and slot 1. For
            // example, EquipmentIndex {5, 8, -1, 3} fills group 0 with type 0 and id 5, then group
            // 1 with type 3 and id 3, and leaves group 2 to be hidden below.
            for(j = 0; j < playerInfo.EquipmentIndex.Length; j++)
            {
                if( playerInfo.EquipmentIndex[j] != -1 && j != 1)
                {
                    // The type is the equipment slot number and the id is that slot's equipped
                    // index; UpdateItemInfo is called once both are set.
                    GameStoreScripts[i] = ItemGroups[i].GetComponent(typeof(GameStoreItemInfo)) as GameStoreItemInfo;
                    GameStoreScripts[i].mainItemType = j;
                    GameStoreScripts[i].mainItemID = playerInfo.EquipmentIndex[j];
                    GameStoreScripts[i].UpdateItemInfo();
                    i++;
                }
            }
            
            // i carries over from the packing loop, so only the groups after the last filled one
            // are deactivated.
            for(; i < ItemGroups.Length; i++)
            {
                ItemGroups[i].gameObject.SetActive(false);
            }
            
            // With useVELNENO_IAP, a free item owned since Awake loses its button and texture
            // here, so it can neither be clicked nor added to the grid.
            if(ConstInstance.useVELNENO_IAP)
            {
                if(playerInfo.freeBullet && freeBulletButton != null)
                {
                    freeBulletButton = null;
                    freeBulletTexture.enabled = false;
                }
                
                if(playerInfo.freeGrenade && freeGrenadeButton != null)
                {
                    freeGrenadeButton = null;
                    freeGrenadeTexture.enabled = false;
                }
            }
            
            updateMoney();
        }
        
        // The grid is rebuilt on every open and never on close.
        if(isShow && xplayUI != null)
        {
            // Grid layout: kind 0 holds the three buy buttons by group index, kind 1 holds menu
            // (0) and next (1), and kind 2 holds free bullet (0) and free grenade (1).
            xplayUI.Init();
            
            // Clears leftover highlight colours on active groups and leaves textures coloured as
            // disabled untouched.
            for(j = 0; j < ItemGroups.Length; j++)
            {
                if (ItemGroups[j].active)
                {
                    GUITexture[] _texs = ItemGroups[j].GetComponentsInChildren<GUITexture>();
                    for (i = 0; i < _texs.Length; i++)
                        if (_texs[i].color != ConstParameter.COLOR_DISABLED)
                            _texs[i].color = ConstParameter.COLOR_NORMAL;
                }
            }
            
            GUITexture[] texs = null;

            // Each group adds only its child named GS_Texture_Buy. Groups 0 and 1 are added
            // without a flag, group 2 passes its active state, and the next button passes
            // isShowNextLevel.
            texs = ItemGroups[0].GetComponentsInChildren<GUITexture>();
            for(j = 0; j < texs.Length; j++)
            {
                if( texs[j].name == "GS_Texture_Buy" ) {
                    xplayUI.Add(texs[j].gameObject, 0, 0); break;
                }
            }
            
            texs = ItemGroups[1].GetComponentsInChildren<GUITexture>();
            for(j = 0; j < texs.Length; j++)
            {
                if( texs[j].name == "GS_Texture_Buy" ) {
                    xplayUI.Add(texs[j].gameObject, 0, 1); break;
                }
            }

            texs = ItemGroups[2].GetComponentsInChildren<GUITexture>();
            for(j = 0; j < texs.Length; j++)
            {
                if( texs[j].name == "GS_Texture_Buy" ) {
                    xplayUI.Add(texs[j].gameObject, 0, 2, ItemGroups[2].active); break;
                }
            }
            
            xplayUI.Add(menuTexture.gameObject, 1, 0);
            xplayUI.Add(nextTexture.gameObject, 1, 1, gameResultHandler.isShowNextLevel);
            
            // Free-item cells are added only while their textures are enabled, which Awake, the
            // block above and the purchase coroutines control; Update checks these cells with
            // CheckObjectEnable before it moves into row 2.
            if (freeBulletTexture.enabled)
                xplayUI.Add(freeBulletTexture.gameObject, 2, 0);

            if (freeGrenadeTexture.enabled)
                xplayUI.Add(freeGrenadeTexture.gameObject, 2, 1);
            
            // The highlight starts on the first buy button.
            xplayUI.SetObjectMaxKind();
            xplayUI.SetObjectMaxIndex(0);
            xplayUI.SetShowEffectObject(0, 0);
        }
    }
    
    public virtual IEnumerator handleBack()
    {
        // Runs as a coroutine from OnButtonQuit after isPause has been set, so no store input is
        // handled during the one-frame wait before the panel swap.
        storeData();

        menuButton.reset(ConstParameter.COLOR_NORMAL);
        yield return null;

        showGameStore(false);
        gameResultHandler.showGameResult(true);
    }

    public virtual void setPause(bool pause)
    {
        isPause = pause;
    }

    public virtual void Update()
    {
        // All input, from gamepad and pointer alike, is ignored while paused, which covers the
        // time after any exit and the whole of a purchase.
        if (isPause == false)
        {
            // Back leaves as the menu button does and ends input handling for this frame, so no
            // other button can fire in the same frame as leaving.
            if (Utility.onBack_check())
            {
                OnButtonQuit();
                return;
            }
                
            // Defaults to true when there is no XperiaPlayInput; it only feeds ShowEffect.
            bool keyboardState = true;
            if (xplayInput != null)
                keyboardState = xplayInput.GetKeyboardState();

            if (xplayUI != null)
            {
                xplayUI.ShowEffect(keyboardState);

                // X activates the highlighted cell: kind 0 buys on that group, kind 2 starts a
                // free-item purchase, and any other kind plays on index 1 and quits on any other
                // index.
                if (Utility.onXBtn_check())
                {
                    // The three indices are the item groups, packed by showGameStore; a group
                    // left without an item is inactive.
                    if (xplayUI.Kind == 0)
                    {
                        if (xplayUI.Index == 0)
                        {
                            if (ItemGroups[0].active)
                                GameStoreScripts[0].OnButtonBuyBullet();
                        }
                        else if (xplayUI.Index == 1)
                        {
                            if (ItemGroups[1].active)
                                GameStoreScripts[1].OnButtonBuyBullet();
                        }
                        else if (xplayUI.Index == 2)
                        {
                            if (ItemGroups[2].active)
                                GameStoreScripts[2].OnButtonBuyBullet();
                        }
                    }
                    else if(xplayUI.Kind == 2)
                    {
                        if (xplayUI.Index == 0)
                            OnButtonFreeIapBullet();
                        else if (xplayUI.Index == 1)
                            OnButtonFreeIapGrenade();
                    }
                    else
                    {
                        if (xplayUI.Index == 1)
                            OnButtonPlay();
                        else
                            OnButtonQuit();
                    }
                }

                // Up and down treat the buy row as a list that wraps into the menu row. Up from
                // buy 0 goes to next if it is enabled, otherwise to menu. Up from menu or next
                // lands on buy 2 if it is enabled, otherwise on buy 1.
                if (Utility.onUpArrow_check())
                {
                    PlaySound((int)OTHER_SOUND_LIST.Button);
                    
                    if (xplayUI.Kind == 0)
                    {
                        if (xplayUI.Index == 0)
                        {
                            if (xplayUI.CheckObjectEnable(1, 1))
                            {
                                xplayUI.Kind = 1;
                                xplayUI.Index = 1;
                            }
                            else
                            {
                                xplayUI.Kind = 1;
                                xplayUI.Index = 0;
                            }
                            
                            xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                            xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                        }
                        else
                        {
                            xplayUI.NextIndexShowEffectObject(false);
                        }
                    }
                    else if(xplayUI.Kind == 2)
                    {
                        // In the free row, up and down behave the same: they switch between bullet
                        // and grenade when the other cell is enabled, otherwise they drop to the
                        // menu cell.
                        if (xplayUI.Index == 0)
                        {
                            if (xplayUI.CheckObjectEnable(2, 1))
                            {
                                xplayUI.Kind = 2;
                                xplayUI.Index = 1;
                            }
                            else
                            {
                                xplayUI.Kind = 1;
                                xplayUI.Index = 0;
                            }
                        }
                        else
                        {
                            if (xplayUI.CheckObjectEnable(2, 0))
                            {
                                xplayUI.Kind = 2;
                                xplayUI.Index = 0;
                            }
                            else
                            {
                                xplayUI.Kind = 1;
                                xplayUI.Index = 0;
                            }
                        }

                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                        xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                    }
                    else
                    {
                        if (xplayUI.CheckObjectEnable(0, 2))
                        {
                            xplayUI.Kind = 0;
                            xplayUI.Index = 2;
                        }
                        else
                        {
                            xplayUI.Kind = 0;
                            xplayUI.Index = 1;
                        }
                        
                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                        xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                    }
                }
                else if (Utility.onDownArrow_check())
                {
                    PlaySound((int)OTHER_SOUND_LIST.Button);
                    
                    // Down steps forward first. If that step leaves the index at 0, the highlight
                    // jumps to next if enabled, otherwise to menu, so going down past the last buy
                    // cell reaches the menu row.
                    if (xplayUI.Kind == 0)
                    {
                        xplayUI.NextIndexShowEffectObject(true);
                        
                        if (xplayUI.Index == 0)
                        {
                            if (xplayUI.CheckObjectEnable(1, 1))
                            {
                                xplayUI.Kind = 1;
                                xplayUI.Index = 1;
                            }
                            else
                            {
                                xplayUI.Kind = 1;
                                xplayUI.Index = 0;
                            }
                            
                            xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                            xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                        }
                    }
                    else if(xplayUI.Kind == 2)
                    {
                        if (xplayUI.Index == 0)
                        {
                            if (xplayUI.CheckObjectEnable(2, 1))
                            {
                                xplayUI.Kind = 2;
                                xplayUI.Index = 1;
                            }
                            else
                            {
                                xplayUI.Kind = 1;
                                xplayUI.Index = 0;
                            }
                        }
                        else
                        {
                            if (xplayUI.CheckObjectEnable(2, 0))
                            {
                                xplayUI.Kind = 2;
                                xplayUI.Index = 0;
                            }
                            else
                            {
                                xplayUI.Kind = 1;
                                xplayUI.Index = 0;
                            }
                        }

                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                        xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                    }
                    else
                    {
                        // Down from the menu row always returns to the first buy button.
                        xplayUI.Kind = 0;
                        xplayUI.Index = 0;
                        
                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                        xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                    }
                }

                // Kind and index from before a left or right move, so the button sound plays only
                // when the highlight actually moved.
                int oriIndex = 0;
                int oriKind = 0;
                
                if (Utility.onLeftArrow_check())
                {
                    oriIndex = xplayUI.Index;
                    oriKind = xplayUI.Kind;
                    
                    // Left: menu and next step within their row. A free cell jumps to the buy cell
                    // with the same index. Buy 0 or 1 jumps to the free cell with the same index
                    // only when that cell is enabled, and buy 2 stays where it is.
                    if (xplayUI.Kind == 1)
                    {
                        xplayUI.NextIndexShowEffectObject(false);
                    }
                    else if (xplayUI.Kind == 2)
                    {
                        if (xplayUI.Index == 0)
                        {
                            xplayUI.Kind = 0;
                            xplayUI.Index = 0;
                        }
                        else
                        {
                            xplayUI.Kind = 0;
                            xplayUI.Index = 1;
                        }
                        
                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                        xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                    }
                    else if (xplayUI.Kind == 0)
                    {
                        if (xplayUI.Index == 0)
                        {
                            if (xplayUI.CheckObjectEnable(2, 0))
                            {
                                xplayUI.Kind = 2;
                                xplayUI.Index = 0;
                            }
                        }
                        else if (xplayUI.Index == 1)
                        {
                            if (xplayUI.CheckObjectEnable(2, 1))
                            {
                                xplayUI.Kind = 2;
                                xplayUI.Index = 1;
                            }
                        }
                        
                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                        xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                    }
                    
                    if (oriIndex != xplayUI.Index || oriKind != xplayUI.Kind)
                        PlaySound((int)OTHER_SOUND_LIST.Button);
                }
                else if (Utility.onRightArrow_check())
                {
                    // Right mirrors left except for the step direction in the menu row; the jumps
                    // between the buy and free rows are the same both ways.
                    oriIndex = xplayUI.Index;
                    oriKind = xplayUI.Kind;
                    
                    if (xplayUI.Kind == 1)
                    {
                        xplayUI.NextIndexShowEffectObject(true);
                    }
                    else if (xplayUI.Kind == 2)
                    {
                        if (xplayUI.Index == 0)
                        {
                            xplayUI.Kind = 0;
                            xplayUI.Index = 0;
                        }
                        else
                        {
                            xplayUI.Kind = 0;
                            xplayUI.Index = 1;
                        }
                        
                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                        xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                    }
                    else if (xplayUI.Kind == 0)
                    {
                        if (xplayUI.Index == 0)
                        {
                            if (xplayUI.CheckObjectEnable(2, 0))
                            {
                                xplayUI.Kind = 2;
                                xplayUI.Index = 0;
                            }
                        }
                        else if (xplayUI.Index == 1)
                        {
                            if (xplayUI.CheckObjectEnable(2, 1))
                            {
                                xplayUI.Kind = 2;
                                xplayUI.Index = 1;
                            }
                        }
                        
                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                        xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                    }
                    
                    if (oriIndex != xplayUI.Index || oriKind != xplayUI.Kind)
                        PlaySound((int)OTHER_SOUND_LIST.Button);
                }
            }

            // Pointer focus on a free-item button moves the gamepad highlight onto its cell unless
            // it is already there and resets OriginalColor, so mouse and gamepad stay in step; a
            // click then starts the purchase.
            if (Utility.onButtonFocused_check(freeBulletButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
            {
                if(xplayUI != null)
                {
                    if(xplayUI.Index != 0 || xplayUI.Kind != 2)
                    {
                        xplayUI.SetShowEffectObject(2, 0);
                        xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                        xplayUI.SetObjectMaxIndex(2);
                    }
                }

                if (Utility.onButtonClicked_check(freeBulletButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                {
                    OnButtonFreeIapBullet();
                }
            }

            if (Utility.onButtonFocused_check(freeGrenadeButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
            {
                if(xplayUI != null)
                {
                    if(xplayUI.Index != 1 || xplayUI.Kind != 2) {
                        xplayUI.SetShowEffectObject(2, 1);
                        xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                        xplayUI.SetObjectMaxIndex(2);
                    }
                }

                if (Utility.onButtonClicked_check(freeGrenadeButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                {
                    OnButtonFreeIapGrenade();
                }
            }

            // Next, menu and store are checked as an else-if chain, so at most one of them reacts
            // in a frame. The store button is only checked when useVELNENO_IAP is set.
            if (Utility.onButtonFocused_check(nextButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
            {
                if(xplayUI != null)
                {
                    if(xplayUI.Index != 1 || xplayUI.Kind != 1) {
                        xplayUI.SetShowEffectObject(1, 1);
                        xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                        xplayUI.SetObjectMaxIndex(1);
                    }
                }
                
                if (Utility.onButtonClicked_check(nextButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                {
                    OnButtonPlay();
                }
            }
            else if (Utility.onButtonFocused_check(menuButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
            {
                if(xplayUI != null)
                {
                    if(xplayUI.Index != 0 || xplayUI.Kind != 1) {
                        xplayUI.SetShowEffectObject(1, 0);
                        xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                        xplayUI.SetObjectMaxIndex(1);
                    }
                }
                
                if (Utility.onButtonClicked_check(menuButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                {
                    OnButtonQuit();
                }
            }
            else if (ConstInstance.useVELNENO_IAP && Utility.onButtonFocused_check(storeButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
            {
                // The store button has no grid cell, so focusing it does not move the gamepad
                // highlight.
                if (Utility.onButtonClicked_check(storeButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                {
                    OnButtonStore();
                }
            }
        }
    }

    public virtual void updateMoney()
    {
        currentMoney = ConstInstance.getPlayerMoney();
        // Concatenating with an empty string turns the int into its text.
        board_money.text = string.Empty + currentMoney;
        // A balance of exactly 0 is drawn in red; any other value, including a negative one, is
        // drawn in white.
        board_money.material.color = (currentMoney == 0)? Color.red : Color.white;
    }
    
    public virtual void storeData()
    {
        // Equipment and player info are stored, written to file and then pushed to cloud data, in
        // that order; each exit path calls this before it loads a scene or returns to the result
        // screen.
        ConstInstance.storeData(StoreDataType.Equipments , true);
        ConstInstance.storeData(StoreDataType.PlayerInfo , true);
        ConstInstance.writeFile();
        ConstInstance.setCloudData();
    }
    
    public virtual void OnButtonPlay()// 進入下一關
    {
        // Pausing first stops Update from handling more input while the scene loads.
        isPause = true;
        PlaySound((int)OTHER_SOUND_LIST.Button);
        if (xplayUI != null)
        {
            xplayUI.Release();
        }
        
        gameResultHandler.showAD(false);
        gameControl.reset();

        storeData();

        // The level index moves to the next level before the code chooses which scene to load.
        ConstInstance.setLevelIndex(ConstInstance.getNextLevel());

        if (ConstInstance.useVELNENO_IAP)
            SuggestItemHandler.setDisplayMode(true);

        // With useVELNENO_IAP and a suggested item, the suggest page loads first. Otherwise the
        // current game mode's selected main level loads with a 0.5 s fade, or the current scene
        // reloads directly when that level is already the one loaded.
        if (ConstInstance.useVELNENO_IAP && SuggestItemHandler.checkSuggestItem())
        {
            ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("SuggestPage", 0.5f);
        }
        else if (ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]] != Application.loadedLevelName)
        {
            ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]],0.5f);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevelName);
        }
    }

    public virtual void OnButtonQuit()// 離開關卡
    {
        // Plays the back sound rather than the button sound; the save and the return to the result
        // screen happen in handleBack one frame later.
        isPause = true;
        PlaySound((int)OTHER_SOUND_LIST.Back);
        if (xplayUI != null)
        {
            xplayUI.Release();
        }
        
        StartCoroutine(handleBack());
    }
    
    /// <summary>
    /// Maps the caller's number to a buy cell: 0 and 1 both give cell 0, 2 gives cell 1, and 3
    /// gives cell 2. The highlight moves only when it is on another cell, and no other row is
    /// touched.
    /// </summary>
    public virtual void UISetFocused(int i)
    {
        if(i > 0)
            i--;
        
        if(xplayUI != null)
        {
            if(xplayUI.Index != 0 + i || xplayUI.Kind != 0)
            {
                xplayUI.SetShowEffectObject(0, 0 + i);
                xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                xplayUI.SetObjectMaxIndex(0);
            }
        }
    }

    public virtual void OnButtonFreeIapBullet()
    {
        PlaySound((int)OTHER_SOUND_LIST.Button);

        // With useVELNENO_IAP the purchase happens here. Otherwise the player is sent to the
        // product store with the free-bullet page preselected, after saving as on any exit.
        if(ConstInstance.useVELNENO_IAP)
            doFreeBulletIAP();
        else
        {
            // The same shutdown as OnButtonPlay runs before leaving for the product store.
            isPause = true;
            
            if (xplayUI != null)
            {
                xplayUI.Release();
            }
            
            gameResultHandler.showAD(false);
            gameControl.reset();
            
            storeData();
            
            ConstInstance.iapDefaultIdx = IAPData.Item_Idx_FreeBullets;
            ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("ProductStore",0.5f);
        }
    }

    public virtual void OnButtonFreeIapGrenade()
    {
        PlaySound((int)OTHER_SOUND_LIST.Button);
        
        // Same as OnButtonFreeIapBullet, but for the grenade item.
        if(ConstInstance.useVELNENO_IAP)
            doFreeGrenadeIAP();
        else
        {
            isPause = true;
            
            if (xplayUI != null)
            {
                xplayUI.Release();
            }
            
            gameResultHandler.showAD(false);
            gameControl.reset();
            
            storeData();
            
            ConstInstance.iapDefaultIdx = IAPData.Item_Idx_FreeGrenades;
            ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("ProductStore",0.5f);
        }
    }

    /// <summary>
    /// Unlike the free-item buttons, this always leaves for the product store, whatever
    /// useVELNENO_IAP is; Update only calls it when that flag is set.
    /// </summary>
    public virtual void OnButtonStore()
    {
        PlaySound((int)OTHER_SOUND_LIST.Button);
        
        isPause = true;
        
        if (xplayUI != null)
        {
            xplayUI.Release();
        }
        
        gameResultHandler.showAD(false);
        gameControl.reset();
        
        storeData();
        
        // 進入商店前幫玩家設定好預設頁面
        if (IAPData.instance.getItemStatus(IAPData.Item_Idx_Gold4))
            ConstInstance.iapDefaultIdx = IAPData.Item_Idx_Gold1;
        else
            ConstInstance.iapDefaultIdx = IAPData.Item_Idx_Gold4;
        
        ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("ProductStore",0.5f);
    }
    
    public virtual void doFreeBulletIAP()
    {
        if (Debug.isDebugBuild) 
            Debug.LogWarning("GameResultHandler doFreeBulletIAP");
        
        // Input stays paused for the whole purchase. With showIAPCost a confirm page is shown and
        // its answer returns through onIAPConfirmResultFreeBullet; otherwise the purchase starts
        // at once.
        isPause = true;
        
        iapIdx = IAPData.Item_Idx_FreeBullets;
        
        if(ConstInstance.showIAPCost)
        {
            showIAPConfirmFreeBullet(true);
            StartCoroutine(iapConfirm.showPage(true, (int)IAPConfirmType2.FreeBullets, iapIdx));
        }
        else
            StartCoroutine(doIAPPurchaseFreeBullet());
    }

    public virtual void showIAPConfirmFreeBullet(bool isShow)
    {
        if(isShow)
        {
            // The callback is set only for a single confirm page, and the result handler clears it
            // before it acts.
            iapConfirm.onIAPConfirmResult = onIAPConfirmResultFreeBullet;
        }
        else
        {
            iapConfirm.onIAPConfirmResult = null;
        }
    }

	/// <summary>
	/// Declining resumes input; accepting keeps isPause true until the purchase coroutine finishes.
	/// </summary>
	public virtual void onIAPConfirmResultFreeBullet(bool clickBuy)
    {
        showIAPConfirmFreeBullet(false);
        
        if(clickBuy)
        {
            StartCoroutine(doIAPPurchaseFreeBullet());
        }
        else
            isPause = false;
    }

    public virtual IEnumerator doIAPPurchaseFreeBullet()
    {
        // Waits for the IAPData purchase coroutine to finish before reading its success flag.
        yield return StartCoroutine(IAPData.instance.doItemPurchase(iapIdx));
        
        if (Debug.isDebugBuild) Debug.Log("doIAPPurchase(), isPurchaseSucceeded: "+IAPData.instance.isPurchaseSucceeded());
        
        if(IAPData.instance.isPurchaseSucceeded())
        {
            IAPData.instance.PurchaseWork(iapIdx);

            freeBulletTexture.enabled = false;

            if(xplayUI != null)
            {
                // showGameStore(true) rebuilds the grid without the bought button, and it also
                // reopens the panel and sets isPause to false itself.
                showGameStore(true);
            }
        }
        else
        {
            isPause = false;
            yield break;
        }
        
        // Reached only on success; input resumes here whether or not the grid was rebuilt.
        updatePurchaseFreeBullet();
    }

    /// <summary>
    /// Ends a successful bullet purchase by resuming input.
    /// </summary>
    public virtual void updatePurchaseFreeBullet()
    {
        isPause = false;
    }

    public virtual void doFreeGrenadeIAP()
    {
        if (Debug.isDebugBuild)
            Debug.LogWarning("GameResultHandler doFreeGrenadeIAP");
        
        // Same as doFreeBulletIAP, with its own confirm type and callback but the same shared
        // iapIdx field.
        isPause = true;

        iapIdx = IAPData.Item_Idx_FreeGrenades;

        if (ConstInstance.showIAPCost)
        {
            showIAPConfirmFreeGrenade(true);
            StartCoroutine(iapConfirm.showPage(true, (int)IAPConfirmType2.FreeGrenade, iapIdx));
        }
        else
            StartCoroutine(doIAPPurchaseFreeGrenade());
    }

    public virtual void showIAPConfirmFreeGrenade(bool isShow)
    {
        if (isShow)
        {
            // The callback is set only while the grenade confirm page is open, so a bullet answer
            // cannot land here.
            iapConfirm.onIAPConfirmResult = onIAPConfirmResultFreeGrenade;
        }
        else
        {
            iapConfirm.onIAPConfirmResult = null;
        }
    }

    public virtual void onIAPConfirmResultFreeGrenade(bool clickBuy)
    {
        showIAPConfirmFreeGrenade(false);

        // Declining resumes input; accepting keeps isPause true until doIAPPurchaseFreeGrenade
        // finishes.
        if (clickBuy)
        {
            StartCoroutine(doIAPPurchaseFreeGrenade());
        }
        else
            isPause = false;
    }

    public virtual IEnumerator doIAPPurchaseFreeGrenade()
    {
        // Waits for the IAPData purchase coroutine to finish before reading its success flag.
        yield return StartCoroutine(IAPData.instance.doItemPurchase(iapIdx));
        
        if (Debug.isDebugBuild) Debug.Log("doIAPPurchaseFreeGrenade(), isPurchaseSucceeded: "+IAPData.instance.isPurchaseSucceeded());
        
        // On success the upgrade is applied, the grenade button is hidden, and the gamepad grid is
        // rebuilt without it. A failure resumes input with nothing changed.
        if(IAPData.instance.isPurchaseSucceeded())
        {
            IAPData.instance.PurchaseWork(iapIdx);
            
            freeGrenadeTexture.enabled = false;
            
            if(xplayUI != null)
            {
                showGameStore(true);
            }
        }
        else
        {
            isPause = false;
            yield break;
        }
        
        updatePurchaseFreeGrenade();
    }
    
    /// <summary>
    /// Ends a successful grenade purchase by resuming input.
    /// </summary>
    public virtual void updatePurchaseFreeGrenade()
    {
        isPause = false;
    }
}
