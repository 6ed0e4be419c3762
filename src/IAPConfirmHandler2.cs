/*
 * Drives a purchase confirmation popup: showPage stores a purchase category and item index, fills
 * the title, description, price image and icon from per-category tables, then shows the view a
 * frame later. Update polls the back key and two texture buttons while the page is open. Either
 * answer sets isPause, plays a sound and runs handleBack, which hides the page and reports through
 * onIAPConfirmResult. The rows of VELNENO_IAPString, iapIconName and iapCostName are all indexed
 * by the same category number, so they must stay in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Paladin;
using Paladin.GUI;
using Paladin.Util;
using System;

[System.Serializable]
public class IAPConfirmHandler2 : MonoBehaviour
{
    public GameObject viewObject;
    public GUITexture iap_Icon;
    public GUIText iap_Title;
    public GUIText iap_Info;
    public GUITexture iap_Cost;
    public GUITexture exitTexture;
    public GUITexture okTexture;
    public GameObject text_phone;

    public AudioDynamicObject playSoundScript;

    /// <summary>
    /// Item index passed to showPage; used to look up the item name and to number the unlock icons.
    /// </summary>
    private int currentIndex = 0;
    
    /// <summary>
    /// One row per category: title, description and price text. Only the first two columns are
    /// read.
    /// </summary>
    private string[][] VELNENO_IAPString = new string[][]
    {
        //Gold 1
        new string[] {"游戏币不足！！！", "购买小袋金币就可以获得30,000金币\n是否马上购买？",  "售价：##1"},
        //Gold 2
        new string[] {"游戏币不足！！！", "购买大袋金币就可以获得60,000金币\n是否马上购买？",  "售价：##1"},
        //Gold 3
        new string[] {"游戏币不足！！！", "购买金币宝箱就可以获得100,000金币\n是否马上购买？",  "售价：##1"},
        //Free Bullets
        new string[] {"无限子弹", "购买无限子弹功能将在每次战斗后自\n动补满子弹，是否马上购买？",  "售价：##1"},
        //Free Grenades 
        new string[] {"无限手榴弹", "购买无限手榴弹功能将在每次战斗后\n自动补满手榴弹，是否马上购买？",  "售价：##1"},
        //Camp 1
        new string[] {"关卡全开启", "关卡尚未开启，是否立即将此关卡小\n关全开启？",  "售价：##1"},
        //SM 1
        new string[] {"开启生存模式", "生存模式更具有挑战性，是否立即开\n启此关生存模式？",  "售价：##1"},
        //MG 1
        new string[] {"开启迷你游戏", "迷你遊戲帶給你輕鬆一刻，是否立即\n开启此迷你游戏？",  "售价：##1"}
    };
    
    private string VELNENO_PRIFIX = "VELNENOPage/";
    
    private string[] iapIconName;
    
    private string[] iapCostName =
    {
        "price_100",
        "price_150",
        "price_200",
        "price_100",
        "price_150",
        "price_080",
        "price_080",
        "price_060"
    };
    
    /// <summary>
    /// Indexed by ScreenParameter.getCustomFontSize(), so that value must stay within these eight
    /// entries.
    /// </summary>
    private int[] fontSize = {44, 36, 28, 20, -1, -1, -1, 64};
    
    
    Paladin.GUI.CustomButton exitButton;
    Paladin.GUI.CustomButton okButton;
    
    /// <summary>
    /// Starts true so Update ignores input until showPage opens the page. Setting it again in both
    /// button handlers blocks further clicks while handleBack waits a frame.
    /// </summary>
    bool isPause=true;
    int currentType;
    
    bool isClickBuy;
    public Action<bool> onIAPConfirmResult;

    /// <summary>
    /// Filled here rather than in a field initializer, because C# field initializers cannot read
    /// the instance field VELNENO_PRIFIX.
    /// </summary>
    public IAPConfirmHandler2()
    {
        iapIconName = new string[]
        {
            VELNENO_PRIFIX + "iap_iteam_01",
            VELNENO_PRIFIX + "iap_iteam_02",
            VELNENO_PRIFIX + "iap_iteam_03",
            VELNENO_PRIFIX + "iap_FreeBullets",
            VELNENO_PRIFIX + "iap_FreeGrenades",
            "GUI/btn_stage_0",
            "GUI/btn_stage_0",
            "GUI/btn_stage_S0"
        };
    }

    public virtual void Awake()
    {
        // Each button is created only if its texture is assigned. Update null-checks them for that
        // reason.
        if (exitTexture)
            exitButton = new Paladin.GUI.CustomButton(exitTexture);
        if (okTexture)
            okButton = new Paladin.GUI.CustomButton(okTexture);
    }
    
    public virtual void Start()
    {
    }
    
    public IAPConfirmType2 testType = IAPConfirmType2.Gold1;
    public int testIapIndex = IAPData.Item_Idx_Gold1;
/// <summary>
/// Lets the Unity editor open the page from the component menu, using the two test fields above.
/// </summary>
[UnityEngine.ContextMenu("TestShow")]
public virtual void TestShow ()
{
StartCoroutine_Auto(showPage(true, (int)testType, testIapIndex));

}
    
    public virtual void Update()
    {
        if (isPause) return;
        
        // The back key takes priority; buttons are checked only when it is not pressed.
        if ( Utility.onBack_check() ) 
    	{
			OnButtonCancel();
    	}
    	else
    	{
    		if (exitButton != null)
    		{
    			// A click counts only while the button also passes the focus check.
    			if(Utility.onButtonFocused_check(exitButton,ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED))
    			{
                   if ( Utility.onButtonClicked_check(exitButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED) )
                   {
                       OnButtonCancel();
                   }
    			}
    		}
    		
    		if (okButton != null)
    		{
    			if(Utility.onButtonFocused_check(okButton,ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED))
    			{
                   if ( Utility.onButtonClicked_check(okButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED) )
                   {
                       OnButtonOK();
                   }
    			}
    		}
    	}
    }
        /// <summary>
    /// 播放指定编号的SE
    /// </summary>
    /// <param name="idx">SE的编号</param>
    public virtual void PlaySound(int idx)
    {
        playSoundScript.PlaySound(idx);
    }
    
    public virtual void init()
    {
        int fontsize_idx = Paladin.Util.ScreenParameter.getCustomFontSize();
        if (Debug.isDebugBuild)
            Debug.Log("IAPConfirmHandler2 fontsize: " + fontsize_idx);
        
        iap_Title.fontSize = fontSize[fontsize_idx];
        iap_Title.material.color = Color.yellow;
        
        // The item name is substituted only where the text contains the placeholder.
        iap_Title.text = VELNENO_IAPString[currentType][0].Replace("##1", IAPData.ItemName[currentIndex]);
        
        iap_Info.fontSize = fontSize[fontsize_idx];
        iap_Info.text = VELNENO_IAPString[currentType][1].Replace("##1", IAPData.ItemName[currentIndex]);
        
        if (Debug.isDebugBuild)
            Debug.Log("IAPConfirmHandler2 iapCostName: " + VELNENO_PRIFIX + iapCostName[currentType]);
        // Price artwork is loaded by name from a Resources folder and chosen by category, not by
        // item.
        iap_Cost.texture = (Texture2D)Resources.Load(VELNENO_PRIFIX + iapCostName[currentType], typeof(Texture2D));
        
        string iconName = iapIconName[currentType];
        
        // Unlock categories add a number to a shared icon prefix. It is the item's offset from the
        // first item of that category, plus one. For example, the first campaign item gives suffix
        // 1, making "GUI/btn_stage_01".
        if (currentType == (int)IAPConfirmType2.UnlockCampaign)
            iconName = iconName + (currentIndex - IAPData.Item_VELNENO_UnlockCampaign1 + 1);
        else if (currentType == (int)IAPConfirmType2.UnlockSurvival)
            iconName = iconName + (currentIndex - IAPData.Item_VELNENO_UnlockSurvival1 + 1);
        else if (currentType == (int)IAPConfirmType2.UnlockMiniGame)
            iconName = iconName + (currentIndex - IAPData.Item_VELNENO_UnlockMiniGame1 + 1);
        
        if (Debug.isDebugBuild)
            Debug.Log("IAPConfirmHandler2 iconName: " + iconName);
        iap_Icon.texture = (Texture2D)Resources.Load(iconName, typeof(Texture2D));
        
        okTexture.color = ConstParameter.COLOR_NORMAL;
    }
    
    /// <summary>
    /// init runs before the view is shown, so the page first appears with its content already
    /// filled in. The view's active state changes one frame after the call.
    /// </summary>
    public virtual IEnumerator showPage(bool isShow, int frameType, int iapIndex)
    {
        isPause = !isShow;
        currentType = frameType;
        currentIndex = iapIndex;
        
        if (isShow)
            init();
        
        yield return null;
        viewObject.SetActive(isShow);
    }
    
    public virtual void OnButtonCancel()
    {
        isPause = true;
        PlaySound(1);
        isClickBuy = false;
        StartCoroutine_Auto(handleBack());
    }
    
    public virtual void OnButtonOK()
    {
        isPause = true;
        PlaySound(0);
        isClickBuy = true;
        StartCoroutine_Auto(handleBack());
    }
    
    /// <summary>
    /// The callback fires right after the hide coroutine starts, before that coroutine's one-frame
    /// wait deactivates the view. A listener therefore still sees the page active.
    /// </summary>
    public virtual IEnumerator handleBack()
    {
        yield return null;
        StartCoroutine_Auto(showPage(false, 0, 0));
        if (onIAPConfirmResult != null)
        {
            if (Debug.isDebugBuild)
                Debug.Log("onIAPConfirmResult, clickBuy: " + isClickBuy);
            
            onIAPConfirmResult.Invoke(isClickBuy);
        }
    }
    
    /// <summary>
    /// Returns the last answer; it stays set after the page closes until the next click.
    /// </summary>
    public virtual bool clickBuy()
    {
        return isClickBuy;
    }
    
    public virtual void Main()
    {
    }
}
