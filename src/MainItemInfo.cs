/*
 * Shows the store item currently picked in a StoreItemSelect found on Sheet_Right, and lets the
 * player buy it. Start converts every drawn part's screen rectangle once and caches it with a
 * pivot, so Start must run before OnGUI draws. OnGUI rebuilds texts and textures from the item
 * data whenever doUpdateItemInfo is set, then draws the board, texts and attribute icons through
 * the inherited rotate-GUI drawing. Update polls the buy, tab and arrow buttons and passes focus
 * and clicks to StoreItemSelect. A purchase goes from OnButtonBuyGun, through an in-app purchase
 * when the player is short of money, to updatePurchase, while the other store panels stay paused.
 */
using UnityEngine;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class MainItemInfo : RotateSingleGUI{
	 public GUITexture GUIBoard;//貨品的資訊板"Name", "Damage", "Accuracy", "FireRate", 使用一張去模擬, 所以使用Rotate GUI去控制顯示範圍
     public GUITexture BuyTexture;//買下此物品的Button
	 public GUITexture[] FixGUITextures = new GUITexture[1];//固定大小的GUITexture : 各個物品的狀態 
	 /// <summary>
	 /// Slots 0 to 2 are repeated once per attribute point in OnGUI; slots 3 to 6 are drawn once
	 /// each.
	 /// </summary>
	 public GUITexture[] RotateGUITextures = new GUITexture[7];//0~2: 基本屬性的點數顯示, 3~6: 屬性模板
	 public GUIText[] RotateGUITexts = new GUIText[3];//0: 物品名稱, 1: 物品的狀態或可買此物品需要花費的金額,2: 物品可放在背包限制的數量

	 //連動到StoreItemSelect.cs中的功能
     public GUITexture[] TapTextures = new GUITexture[4];//封包button的Texture
     public GUITexture[] ArrowTextures = new GUITexture[2];//封包前後翻頁button的Texture

     private CustomButton buyButton;//買下此物品的Button
     private CustomButton[] tapButtons;//封包button
     private CustomButton[] arrowButtons;//封包前後翻頁button
     /// <summary>
     /// Number of point icons drawn for damage, fire rate and accuracy, filled by UpdateItemInfo
     /// and read by the first drawing loop in OnGUI.
     /// </summary>
     public int[] ItemAttuributes = new int[3];

     public Transform Sheet_Right;

     private Texture2D[] iconTexture;//0: 未购买时图标, 1: 购买后图标
     private string[] iconName = {"btn_buy2", "btn_equip"};

     private Vector2[] custom_pivotPoints;//可Rotate的物件的中心點
     private Rect[] custom_tempRect;//可Rotate的物件的GUI範圍
     private int custom_Texture_Index;//GUITexture在custom_tempRect及cuntom_pivotPoints的位置
     private int custom_Text_Index;//GUIText在custom_tempRect及cuntom_pivotPoints的位置

     /// <summary>
     /// updatePurchase asks StoreItemSelect to set this value plus one as the new status.
     /// </summary>
     private int itemStatus;//各個物品的狀態: 0: 未購買, 1: 已經購買, 2: 不可購買(數量已滿)
     private StoreItemSelect storeItemSelect;//連動到StoreItemSelect.cs中的功能
     private string[] itemInfo;//物品的資訊
     private bool doUpdateItemInfo;//自動更新物品的資訊, Default值為true, 當碰到需要更新物品資訊時設為true

     private bool isPause;
     public IAPConfirmHandler2 iapConfirm;
     public int iapIdx;
     public StoreMain storeMain;
     public SubItemInfo subItemInfo;
     /// <summary>
     /// Remembered from OnButtonBuyGun so that updatePurchase can hand it to setItemStatus after an
     /// asynchronous purchase.
     /// </summary>
     private bool useMoney;

	 public GUITexture[] newGUITextures = new GUITexture[4];
	 // Use this for initialization
	 public virtual void Start () {
        for (int i = 0; i < RotateGUITextures.Length; i++)
            RotateGUITextures[i].enabled = false;
        for (int i = 0; i < RotateGUITexts.Length; i++)
            RotateGUITexts[i].enabled = false;
        buyButton = new CustomButton(BuyTexture);
        tapButtons = new CustomButton[TapTextures.Length];
        for (int i = 0; i < TapTextures.Length; i++)
            tapButtons[i] = new CustomButton(TapTextures[i]);
        arrowButtons = new CustomButton[ArrowTextures.Length];
        for (int i = 0; i < ArrowTextures.Length; i++)
            arrowButtons[i] = new CustomButton(ArrowTextures[i]);

        //取得StoreItemSelect.cs中的功能
        storeItemSelect = (StoreItemSelect)Sheet_Right.GetComponent(typeof(StoreItemSelect));

        // Cache layout: slot 0 is the board, textures follow from slot 1, and texts follow the
        // textures. With 7 textures and 3 texts, texts start at 8 and both arrays hold 11 entries.
        custom_Texture_Index = 1;
        custom_Text_Index = custom_Texture_Index + RotateGUITextures.Length;
        custom_pivotPoints = new Vector2[custom_Text_Index + RotateGUITexts.Length];
        custom_tempRect = new Rect[custom_Text_Index + RotateGUITexts.Length];

        //GUITexture
        isTexture = true;
        // The inherited tempRect and pivotPoint fields hold the board's results after this call,
        // which are then copied into slot 0.
        calcRotateData(0, GUIBoard);
        custom_tempRect[0] = tempRect;
        custom_pivotPoints[0] = pivotPoint;
        for (int i = 0; i < RotateGUITextures.Length; i++)
        {
            custom_tempRect[custom_Texture_Index + i] = ScreentoGUI(RotateGUITextures[i].GetScreenRect());
            // Each texture slot stores the pivotPoint value current at this point, next to its own
            // converted rectangle.
            custom_pivotPoints[custom_Texture_Index + i] = pivotPoint;
        }

        //GUIText
        isTexture = false;
        for (int i = 0; i < RotateGUITexts.Length; i++)
        {
            custom_tempRect[custom_Text_Index + i] = ScreentoGUI(RotateGUITexts[i].GetScreenRect());
            custom_pivotPoints[custom_Text_Index + i] = pivotPoint;
        }

        // Makes the first OnGUI pass fill in the item content before anything is drawn.
        doUpdateItemInfo = true;
        updateNewGUITexture();//NEW的GUITexture初始化顯示與否
    }
	
	// Update is called once per frame
	 public virtual void Update () {
         if (ConstInstance.isFadeLoadingLevel) return;
         if (isPause)
             return;
         // A focused buy button takes priority: tabs and arrows are not checked at all during that
         // frame.
         if (Utility.onButtonFocused_check(buyButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
         {
             storeItemSelect.UISetBuyGunFocused();
             if (Utility.onButtonClicked_check(buyButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                 OnButtonBuyGun();
         }
         else
         {
             //封包button的狀態
             for (int i = 0; i < tapButtons.Length; i++)
                 if (Utility.onButtonFocused_check(tapButtons[i], i != storeItemSelect.getTabIndex() ? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
                 {
                     storeItemSelect.UISetTabFoucsed(i);
                     if (Utility.onButtonClicked_check(tapButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                     {
                         OnBuutonTabSelect(i);
                         // Called again after the click because OnBuutonTabSelect has just changed
                         // the selected tab index.
                         storeItemSelect.UISetTabFoucsed(i);
                     }
                 }

             //封包前後翻頁button的狀態
             for (int i = 0; i < arrowButtons.Length; i++)
                 if (Utility.onButtonFocused_check(arrowButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
                 {
                     storeItemSelect.UISetGunFocused();
                     if (Utility.onButtonClicked_check(arrowButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)){
                         //播放物品開啟音效
                         storeItemSelect.PlaySound(0);
                         // Arrow 0 steps back one item and arrow 1 steps forward.
                         if (i == 0)
                             storeItemSelect.NextSheetRightItem(false);//回上個物品
                         else
                             storeItemSelect.NextSheetRightItem(true);//回下個物品
                          storeItemSelect.UISetGunFocused();
                     }
                 }
         }

     }
	
	//資訊板"Name", "Damage", "Accuracy", "FireRate", 使用一張去模擬, 所以使用Rotate GUI去控制顯示範圍
	public virtual void UpdateItemInfo()
    {
        // Tab 3 is the equipment tab; tab 2 gets its own handling further down.
        bool isEquip = storeItemSelect.getTabIndex() == 3;//所屬裝備類型

        //設定物品圖示
        itemInfo = storeItemSelect.getItemInfo();
        // Resources.Load returns null when no asset matches the path, which leaves the icon with
        // no texture.
        FixGUITextures[0].texture = (Texture2D)Resources.Load("GUI/" + itemInfo[LevelData.ITEM_LARGE_TEXTURE], typeof(Texture2D));

        //設定可買此物品需要花費的金額
        itemStatus = storeItemSelect.getItemStatus();

        // 设置图标贴图
        switch (itemStatus)
        {
            case 0:
                BuyTexture.texture = (Texture2D)Resources.Load("GUI/" + iconName[0], typeof(Texture2D));
                BuyTexture.enabled = true;
                break;
            case 1:
                BuyTexture.texture = (Texture2D)Resources.Load("GUI/" + iconName[1], typeof(Texture2D));
                BuyTexture.enabled = true;
                break;
            case 2:
                BuyTexture.enabled = false;
                break;
        }

        RotateGUITexts[0].text = itemInfo[LevelData.ITEM_ITEM_NAME];
        // Empty text is skipped by OnGUI, so the cost is shown only for an unbought item.
        RotateGUITexts[1].text = itemStatus == 0 ? "COST:" + itemInfo[LevelData.ITEM_COST] : "";

        //檢查金額是否足夠，不夠的話文字顯示紅色
        if(StoreItemSelect.getMoney() < int.Parse(itemInfo[LevelData.ITEM_COST]))
            RotateGUITexts[1].material.color = Color.red;
        else
            RotateGUITexts[1].material.color = Color.white;

        if (isEquip)
        {
            RotateGUITexts[2].text = "";//敵護裝備在背包中的儲存數量是無限制的

            //設定背包中的儲存數量及Texture
            RotateGUITextures[3].texture = (Texture2D)Resources.Load("GUI/" + "font_propertyEmpty", typeof(Texture2D));
            RotateGUITextures[4].texture = (Texture2D)Resources.Load("GUI/" + "font_property06", typeof(Texture2D));
            RotateGUITextures[5].texture = (Texture2D)Resources.Load("GUI/" + "font_property07", typeof(Texture2D));
            RotateGUITextures[6].texture = (Texture2D)Resources.Load("GUI/" + "font_propertyEmpty", typeof(Texture2D));
        }
        else
        {
            // Outside tab 2 this shows space over limit, so 3 and 10 give "3/10"; on tab 2 only
            // the limit is shown.
            RotateGUITexts[2].text = storeItemSelect.getTabIndex() != 2 ? (storeItemSelect.getWeaponMagazineSpace() + "/") + itemInfo[LevelData.ITEM_SUBITEM_LIMIT] : itemInfo[LevelData.ITEM_SUBITEM_LIMIT];

            //設定背包中的儲存數量及Texture
            RotateGUITextures[3].texture = (Texture2D)Resources.Load("GUI/" + "font_property01", typeof(Texture2D));
            RotateGUITextures[4].texture = (Texture2D)Resources.Load("GUI/" + "font_property02", typeof(Texture2D));
            RotateGUITextures[5].texture = (Texture2D)Resources.Load("GUI/" + "font_property03", typeof(Texture2D));
            RotateGUITextures[6].texture = (Texture2D)Resources.Load("GUI/" + (storeItemSelect.getTabIndex() != 2 ? "font_property04" : "font_property05"), typeof(Texture2D));
        }

        //更新GUIText得pivotPoints及RotateRect
        isTexture = false;
        // The text content has just changed, so the text rectangles are converted again while the
        // texture ones are kept.
        for (int i = 0; i < RotateGUITexts.Length; i++)
        {
            custom_tempRect[custom_Text_Index + i] = ScreentoGUI(RotateGUITexts[i].GetScreenRect());
            custom_pivotPoints[custom_Text_Index + i] = pivotPoint;
        }

        ItemAttuributes[0] = int.Parse(itemInfo[LevelData.ITEM_DAMAGE]);
        ItemAttuributes[1] = int.Parse(itemInfo[LevelData.ITEM_FIRERATE]);
        // Equipment accuracy uses integer division, so a value of 75 draws 7 icons.
        ItemAttuributes[2] = int.Parse(itemInfo[LevelData.ITEM_ACCURACY]) / (isEquip ? 10 : 1);

        setTabItem();

        doUpdateItemInfo = false;
    }
	
	public virtual void setTabItem()
    {
        for (int i = 0; i < TapTextures.Length; i++)
        {
            TapTextures[i].color = (i != storeItemSelect.getTabIndex() ? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            // The selected tab gets 5 added to its z, so it sits above every other tab. With four
            // tabs and tab 2 selected, z is 5, 4, 8, 2.
            var depth = 5 - i + (i != storeItemSelect.getTabIndex() ? 0 : 5);
            var localPos = TapTextures[i].transform.localPosition;
            localPos.z = depth;
            TapTextures[i].transform.localPosition = localPos;
        }
    } 
	
	public virtual void setPause(bool pause)
    {
        isPause = pause;
    }

    /// <summary>
    /// Pauses the other store panels; this panel's own isPause is set only through setPause.
    /// </summary>
    public virtual void setPopupPause(bool pause){
        if(storeMain)
            storeMain.setPause(pause);
        if(subItemInfo)
            subItemInfo.setPause(pause);
    }
	
	//所有資訊只需要渲染一次, 如果沒有更新的話
    public virtual void OnGUI()
    {
        if (ConstInstance.isFadeLoadingLevel) return;
        // Both the content refresh and all drawing happen only when checkDrawCall returns true.
        if (checkDrawCall())
        {
            //資訊界面的初始化設定
            if (doUpdateItemInfo)
                UpdateItemInfo();

            //GUITexture
            isTexture = true;
            guiComponent = GUIBoard;
            tempRect = custom_tempRect[0];
            pivotPoint = custom_pivotPoints[0];
            // pivotPoint is not reassigned after this, so the texts and icons drawn below run with
            // the board's pivot value.
            RotateAroundPivot(0);

            //GUIText
            isTexture = false;
            for (int i = 0; i < RotateGUITexts.Length; i++)
            {
                // Skips the cost text when the item is not unbought, and the limit text on the
                // equipment tab.
                if(RotateGUITexts[i].text == "")
                    continue;
                guiComponent = RotateGUITexts[i];
                tempRect = custom_tempRect[custom_Text_Index + i];
                drawRotateGUI();
            }

            isTexture = true;
			//武器物品的額外Texture
            for (int i = 0; i < ItemAttuributes.Length; i++)
            {
                guiComponent = RotateGUITextures[i];
                Rect o_tempRect = custom_tempRect[custom_Texture_Index + i];
                for (int j = 0; j < ItemAttuributes[i]; j++)
                {
                    // Icons are laid out left to right with a 1-pixel gap. With a rectangle of
                    // width 10 at x 100, three points draw at x 100, 111 and 122.
                    tempRect = new Rect(o_tempRect.x + (o_tempRect.width + 1) * j, o_tempRect.y, o_tempRect.width, o_tempRect.height);
                    drawRotateGUI();
                }
            }
			//敵護裝備及購物車的Texture
            for (int i = 3; i < RotateGUITextures.Length; i++)
            {
                guiComponent = RotateGUITextures[i];
                tempRect = custom_tempRect[custom_Texture_Index + i];
                drawRotateGUI();
            }
        }

        // Sits outside the draw check, so the popup camera renders on every OnGUI call.
        if (popupCamera)
            popupCamera.Render();
    }
	//點選按鈕改變物品的狀態
    public virtual void OnButtonBuyGun() {
        OnButtonBuyGun(true);
    }

    /// <summary>
    /// Pauses the other panels first; every exit path of the purchase flow later calls
    /// setPopupPause(false).
    /// </summary>
    public virtual void OnButtonBuyGun(bool _useMoney) {
        useMoney = _useMoney;
        setPopupPause(true);
        if (ConstInstance.useVELNENO_IAP)
        {
            // The shortfall is price minus player money. With a price of 800 and 500 money, 300 is
            // missing and the in-app purchase path is taken.
            int needMoney = storeItemSelect.getMainItemPrice() - ConstInstance.getPlayerMoney();
            if (Debug.isDebugBuild) Debug.Log("OnButtonBuyGun needMoney: " + needMoney);

            if (needMoney > 0)
            {
                // The purchase index is picked from the shortfall; the confirm page gets it as an
                // offset from Item_Idx_Gold1 as well as the raw index.
                iapIdx = IAPData.instance.getNeedMoneyIndex(needMoney);
                if (ConstInstance.showIAPCost)
                {
                    showIAPConfirm(true);
                    // The dialog's answer comes back through onIAPConfirmResult, which
                    // showIAPConfirm has just hooked up.
                    StartCoroutine(iapConfirm.showPage(true, iapIdx - IAPData.Item_Idx_Gold1, iapIdx));
                }
                else
                    StartCoroutine(doIAPPurchase());
            }
            else
            {   // 如果本身有錢時,就不需要 iap
                // The player can already afford the item, so it is bought directly without an
                // in-app purchase.
                updatePurchase();
            }

        }
        else
            updatePurchase();

    }

    public virtual void showIAPConfirm(bool isShow) {
        if (isShow)
            iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
        else
            iapConfirm.onIAPConfirmResult = null;
    }
    
    public virtual void onIAPConfirmResult(bool clickBuy) {
        // Unhooks itself first, so the dialog holds no callback once it has answered.
        showIAPConfirm(false);
        if (clickBuy)
            StartCoroutine(doIAPPurchase());
        else
            setPopupPause(false);
    }

    public virtual System.Collections.IEnumerator doIAPPurchase() {
        // Waits for the in-app purchase coroutine to finish before checking its result.
        yield return StartCoroutine(IAPData.instance.doItemPurchase(iapIdx));

        if (Debug.isDebugBuild) Debug.Log("doIAPPurchase(), isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
        if (IAPData.instance.isPurchaseSucceeded())
        {   // 如果成功購買, 才購買物品
            IAPData.instance.PurchaseWork(iapIdx);
            // The shop money display is refreshed after PurchaseWork has run.
            storeItemSelect.updateMoney(0);     // 再update一次金錢欄位
        }
        else
        {
            // On failure the panels are unpaused and the item status is left unchanged.
            setPopupPause(false);
            yield break;
        }
        
        updatePurchase();
    }

    public virtual void updatePurchase() {
        // The status moves one step forward. Success queues a content refresh for the next OnGUI;
        // refusal plays sound 1 instead.
        if (storeItemSelect.setItemStatus(itemStatus + 1, useMoney))
            doUpdateItemInfo = true;
        else//播放按鈕沒有作動音效
            storeItemSelect.PlaySound(1);

        setPopupPause(false);
    }

    public virtual void OpenArrowTextures(bool is_open) {
        if (ArrowTextures.Length > 0)
        {
            for (int i = 0; i < ArrowTextures.Length; i++)
                ArrowTextures[i].enabled = is_open;
        }
    }

    public virtual void OnBuutonTabSelect(int i) {
        storeItemSelect.PlaySound(0);
        // Sets the tab before flagging the refresh, so UpdateItemInfo reads the new tab's item.
        storeItemSelect.setTabIndex(i);
        doUpdateItemInfo = true;
    }

    public virtual void updateNewGUITexture() {
        bool[] remindState = ConstInstance.getGunRemindState();
        // The loop length follows the remind states; a null badge slot only logs an error in debug
        // builds.
        for (int i = 0; i < remindState.Length; i++)
            if (newGUITextures[i] != null)
                newGUITextures[i].enabled = remindState[i];
            else if (Debug.isDebugBuild) Debug.LogError("newGUITextures is Empty!");
    }
}
