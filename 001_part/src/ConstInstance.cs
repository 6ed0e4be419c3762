using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Global game state and settings. The instance lives on the first scene's object and survives scene loads,
/// holding the loading fade that every scene change goes through.
/// </summary>
[Serializable]
public class ConstInstance : MonoBehaviour {
	public static ConstInstance instance;
	
	public LevelLoadFade levelLoadFade;
	
	// ---- build settings: which store, locale and plugins this build uses ----
	public static Local buildLocal = Local.en_US;
	public static OperatorChannel operatorChannel = OperatorChannel.AndroidMarket;
	public static bool DebugMode = false;
	// No setting turns a paid version on: purchases go through the billing managers.
	public static readonly bool isPaidVersion = false;
	public static readonly bool isXperiaPlayPaid = false;
	
	public static bool useAdMob = true;
	public static bool useAdwo = false;
	public static bool useUmeng = false;
	public static bool useDianJinOfferBanner = false;
	public static bool useDianJinOfferWall = false;
	public static bool useTapJoy = false;
	public static bool useTNKOfferWall = false;
	public static bool useYijifenOfferWall = false;
	public static bool showAdMobDebug = false;
	
	public static bool useAndroidIAB = true;
	public static bool useGCM = false;
	public static bool useLGIAP = false;
	public static bool useKTIAP = false;
	public static bool useTStoreIAP = false;
	public static bool useIAPStore = true;
	public static bool showIAPCost = true;
	public static bool useVELNENO_IAP = false;
	public static bool useVELNENO_CMIAP = false;
	public static bool useVELNENO_MMIAP = false;
	public static bool useVELNENO_CTIAP = false;
	public static bool useVELNENO_CUIAP = false;
	public static bool useVELNENO_UnionIAP = false;
	public static bool VELNENO_BaiDu_Channel = false;
	
	public static bool useGPGS = true;
	public static bool useFlurry = true;
	public static bool usePushwoosh = false;
	public static bool useKaKaoLink = false;
	
	public static bool isForSurvey = false;
	public static string forSurveyText = "Thank you for taking part in our survey!";
	public static bool isNoRating = false;
	
	public static string Google_Public_Key = "GOOGLE_PLAY_PUBLIC_KEY";
	public static string AppID_VELNENO_CU = "CU_APP_ID";
	public static string CPCode_VELNENO_CU = "CU_CP_CODE";
	public static string CPID_VELNENO_CU = "CU_CP_ID";
	public static string VELNENO_COMPANY = "Paladin";
	public static string VELNENO_TEL = "000-0000-0000";
	public static string VELNENO_GAME = "Sniper";
	
	// ---- game state: levels, money, store items, saving (level scene, ammo shop) ----
	
	// ---- menus: promotion, referral (menu scenes) ----
	
	// ---- screen: fonts, effects, Xperia Play objects (visual components) ----
	
	// The dialogs' fonts: the same table as Paladin.Util.ConstParameter.CUSTOM_FONT, one entry a column.
	public static Paladin.GUI.CustomFont[] customFont = getCustomFontTable();
	
	static Paladin.GUI.CustomFont[] getCustomFontTable(){
		string[,] table = Paladin.Util.ConstParameter.CUSTOM_FONT;
		Paladin.GUI.CustomFont[] fonts = new Paladin.GUI.CustomFont[table.GetLength(1)];
		for(int i = 0; i < fonts.Length; i++){
			fonts[i] = new Paladin.GUI.CustomFont(table[0, i], table[1, i]);
		}
		return fonts;
	}
	
	// Effects cost: FollowShadow keeps its shadow only at High.
	static Effect_Level effectLevel = Effect_Level.High;
	
	public static Effect_Level getEffectLevel(){
		return effectLevel;
	}
	
	// Xperia Play key navigation: the one XperiaPlayInput (it survives scene loads) made on first use.
	public static XperiaPlayInput GetXPlayInputObject(){
		if(XperiaPlayInput.instance == null){
			XperiaPlayInput.CreateXperiaPlayInputGameObject();
		}
		return XperiaPlayInput.instance;
	}
	
	
	public static bool isFadeLoadingLevel = false;
	
	public static string beforeSceneName = string.Empty;
	
	static readonly string[] loadingTips = {
		"Aim for the head: a headshot takes an enemy down with one bullet and earns extra score.",
		"Stars earned in a level turn into coins; spend them on new guns and ammo in the store.",
		"Hold your breath before you fire: a steady scope makes every shot count.",
		"Grenades clear a group of enemies at once. Keep a few for the last wave.",
		"Your armour absorbs damage until it is gone. Buy more between levels.",
	};
	
	void Awake(){
		if(instance != null && instance != this){
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	void OnLevelWasLoaded(int level){
		if(Debug.isDebugBuild)Debug.Log("OnLevelWasLoaded " + Application.loadedLevelName + ", beforeSceneName = " + beforeSceneName);
	}
	
	public static string getLoadingTip(){
		return loadingTips[UnityEngine.Random.Range(0, loadingTips.Length)];
	}
	
	public static Texture getLoadingTipTexture(){
		return Resources.Load("LoadingTip/tip_" + buildLocal + "_" + UnityEngine.Random.Range(0, loadingTips.Length), typeof(Texture2D)) as Texture;
	}
}
