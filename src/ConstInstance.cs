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
	public static bool useTNKOfferWall = true;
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
	public static GameMode gameMode = GameMode.Campaign;
	
	/// <summary>Scenes by [GameMode][stage]: each campaign stage's levels and its survival run share one scene.</summary>
	public static string[][] mainLevelName = new string[][] {
		new string[] { "Stage1", "Stage2", "Stage3" },
		new string[] { "Stage1", "Stage2", "Stage3" },
		new string[] { "MiniGame1", "MiniGame2" },
	};
	
	/// <summary>The stage chosen in each mode.</summary>
	public static int[] mainLevelSelectIndex = new int[3];
	/// <summary>The level within the chosen campaign stage.</summary>
	public static int mainLevelIndex = 0;
	public static readonly int LEVELS_PER_STAGE = 10;
	
	/// <summary>Level progress by MainLevelDataType: Survival[stage], Unlock[mini game], Campaign[stage] (levels open).</summary>
	public static int[][] MainLevelData;
	/// <summary>Best stars and best score of each level, by [GameMode][level number].</summary>
	public static int[][] levelEvaluate;
	public static int[][] levelBestScore;
	
	public static PlayerInfo playerInfo;
	/// <summary>The store's items by [type][id]: [0] new-gun reminder (0 none, 1 new, 2 seen), [1] status (0 not bought, 1 bought, 2 equipped), [2] stock.</summary>
	public static int[][][] StoreItemData;
	
	/// <summary>Campaign wins left before the rating pop-up; hasRatingBonus is 1 once the player has rated.</summary>
	public static int currentPassingCount = 3;
	public static int hasRatingBonus = 0;
	
	public static bool openStorefromGame = false;
	/// <summary>The product the product store shows first (an IAPData index).</summary>
	public static int iapDefaultIdx = IAPData.Item_Idx_Gold1;
	
	/// <summary>Totals for the leaderboards and achievements: kills, headshots, play seconds, best flashed combo.</summary>
	public static int[] recordData = new int[4];
	public static string achievementData = string.Empty;
	static readonly string[] achievementIDs = { "ACH_KILL_100", "ACH_HEADSHOT_50", "ACH_FLASH_COMBO_5" };
	static readonly int[] achievementGoals = { 100, 50, 5 };
	
	public static string dailyGiftDate = string.Empty;
	public static int freeCoinCount = 0;
	
	static readonly int[][] evaluateScore = new int[][] {
		new int[] { 10000, 15000, 20000 },
		new int[] { 3, 6, 10 },
		new int[] { 5000, 10000, 15000 },
	};
	
	/// <summary>The saved game is read when the global object starts.</summary>
	void OnEnable(){
		if(instance != this) return;
		storeData(StoreDataType.PlayerInfo, false);
		storeData(StoreDataType.Equipments, false);
		storeData(StoreDataType.Rating, false);
	}
	
	public static PlayerInfo getPlayerInfo(){ return playerInfo; }
	
	public static int getPlayerMoney(){ return playerInfo.money; }
	
	/// <summary>Adds delta (negative to pay) to the money.</summary>
	public static void setPlayerMoney(int delta){ playerInfo.updatePlayerMoney(delta); }
	
	/// <summary>Credits the money a level earned.</summary>
	public static void updatePlayerMoney(int earned){ playerInfo.updatePlayerMoney(earned); }
	
	public static bool updateEquipmentInfo(){ return playerInfo.updateEquipmentInfo(); }
	
	// The level pages' Xperia Play focus grid: one, handed from page to page (each Init()s it when shown).
	static XperiaPlayUI xplayUI;
	
	public static XperiaPlayUI GetXPlayUIObject(){
		if(xplayUI == null) xplayUI = new XperiaPlayUI();
		return xplayUI;
	}
	
	// ---- levels ----
	
	static int stageCount(GameMode mode){ return mainLevelName[(int)mode].Length; }
	
	static int[] progressRow(GameMode mode){
		return MainLevelData[(int)(mode == GameMode.Campaign ? MainLevelDataType.Campaign : mode == GameMode.Survival ? MainLevelDataType.Survival : MainLevelDataType.Unlock)];
	}
	
	/// <summary>(stage, level); the level is always 0 outside the campaign.</summary>
	public static Vector2 getCurrentLevel(){
		return new Vector2(mainLevelSelectIndex[(int)gameMode], gameMode == GameMode.Campaign ? mainLevelIndex : 0);
	}
	
	static bool isLevelOpen(Vector2 level){
		int stage = (int)level.x;
		if(stage < 0 || stage >= stageCount(gameMode)) return false;
		if(gameMode == GameMode.Campaign) return level.y < MainLevelData[(int)MainLevelDataType.Campaign][stage];
		return progressRow(gameMode)[stage] > 0;
	}
	
	/// <summary>The level after the current one when it is open; Vector2.zero when there is none.</summary>
	public static Vector2 getNextLevel(){
		Vector2 cur = getCurrentLevel();
		Vector2 next = (gameMode == GameMode.Campaign && cur.y + 1 < LEVELS_PER_STAGE) ? new Vector2(cur.x, cur.y + 1) : new Vector2(cur.x + 1, 0);
		return isLevelOpen(next) ? next : Vector2.zero;
	}
	
	static string levelString(Vector2 level){
		if(gameMode == GameMode.Campaign) return ((int)level.x + 1) + "-" + ((int)level.y + 1);
		return LevelData.Stage_Name[(int)gameMode][(int)level.x];
	}
	
	public static string getCurrentLevelString(){ return levelString(getCurrentLevel()); }
	
	public static string getNextLevelString(){ return levelString(getNextLevel()); }
	
	public static void setLevelIndex(Vector2 level){
		mainLevelSelectIndex[(int)gameMode] = (int)level.x;
		if(gameMode == GameMode.Campaign) mainLevelIndex = (int)level.y;
	}
	
	/// <summary>Whether this build holds the stage.</summary>
	public static bool VersionLevelCheck(int stage){
		return stage >= 0 && stage < stageCount(gameMode);
	}
	
	static int levelNumber(){
		Vector2 cur = getCurrentLevel();
		// Outside the campaign a stage has one slot.
		return gameMode == GameMode.Campaign ? (int)cur.x * LEVELS_PER_STAGE + (int)cur.y : (int)cur.x;
	}
	
	/// <summary>Stars (0 to 3) for a score (waves in Survival, 1000 for a survived run); the level keeps its best.</summary>
	public static int updateEvaluateLevel(int score){
		int star = 0;
		while(star < 3 && score >= evaluateScore[(int)gameMode][star]) star++;
		int n = levelNumber();
		levelEvaluate[(int)gameMode][n] = Mathf.Max(levelEvaluate[(int)gameMode][n], star);
		return star;
	}
	
	/// <summary>Keeps the level's best score and returns it.</summary>
	public static int updateBestScore(int score){
		int n = levelNumber();
		levelBestScore[(int)gameMode][n] = Mathf.Max(levelBestScore[(int)gameMode][n], score);
		return levelBestScore[(int)gameMode][n];
	}
	
	/// <summary>Coins a star is worth: 100 a stage, doubled outside the campaign.</summary>
	public static int getEvaluateCoefficient(){
		return (mainLevelSelectIndex[(int)gameMode] + 1) * (gameMode == GameMode.Campaign ? 100 : 200);
	}
	
	/// <summary>
	/// Opens what passing the current level opens. Returns, by GameMode, the stage newly opened in that mode
	/// (-1 for none), and [3] = 1 when the level passed was the last of its stage. A campaign level opens the
	/// next level; the last one opens the next stage and the stage's survival run. A survival run opens
	/// the mini game of its stage.
	/// </summary>
	public static int[] updateLevelProgress(){
		int[] result = new int[]{-1, -1, -1, 0};
		Vector2 cur = getCurrentLevel();
		int stage = (int)cur.x;
		if(gameMode == GameMode.Campaign){
			int[] campaign = MainLevelData[(int)MainLevelDataType.Campaign];
			if(cur.y + 1 < LEVELS_PER_STAGE){
				campaign[stage] = Mathf.Max(campaign[stage], (int)cur.y + 2);
			}else{
				result[3] = 1;
				if(stage + 1 < campaign.Length && campaign[stage + 1] == 0){
					campaign[stage + 1] = 1;
					result[0] = stage + 1;
				}
				if(MainLevelData[(int)MainLevelDataType.Survival][stage] == 0){
					MainLevelData[(int)MainLevelDataType.Survival][stage] = 1;
					result[1] = stage;
				}
			}
		}else if(gameMode == GameMode.Survival){
			int[] unlock = MainLevelData[(int)MainLevelDataType.Unlock];
			if(stage < unlock.Length && unlock[stage] == 0){
				unlock[stage] = 1;
				result[2] = stage;
			}
		}
		return result;
	}
	
	// ---- leaderboards and achievements ----
	
	/// <summary>Adds a finished level to the totals: args as GameResultHandler leaves them ([0] seconds played, [2] kills, [3] headshots).</summary>
	public static void updateLeaderBoards(int[] args){
		recordData[0] += args[2];
		recordData[1] += args[3];
		recordData[2] += args[0];
		if(useGPGS && Debug.isDebugBuild) Debug.Log("ConstInstance updateLeaderBoards kills=" + recordData[0] + ", headshots=" + recordData[1] + ", seconds=" + recordData[2]);
	}
	
	public static void refreshFlashedComboKill(){
		recordData[3] = Mathf.Max(recordData[3], playerInfo.bestFlashedKillCombo);
	}
	
	/// <summary>Unlocks each achievement whose total has reached its goal.</summary>
	public static void checkAchievements(){
		int[] totals = { recordData[0], recordData[1], recordData[3] };
		for(int i = 0; i < achievementIDs.Length; i++)
			if(totals[i] >= achievementGoals[i]) updateAchievementData(achievementIDs[i]);
	}
	
	/// <summary>Records an unlocked achievement (also called back by the sign-in listener).</summary>
	public static void updateAchievementData(string achievementId){
		if(("," + achievementData + ",").Contains("," + achievementId + ",")) return;
		achievementData = achievementData.Length == 0 ? achievementId : achievementData + "," + achievementId;
		if(Debug.isDebugBuild) Debug.Log("ConstInstance achievement unlocked: " + achievementId);
	}
	
	/// <summary>A new day starts the daily gift again.</summary>
	public static void resumeDailyGiftCount(){
		dailyGiftDate = System.DateTime.Now.ToString("yyyyMMdd");
	}
	
	/// <summary>The free-coin offer comes back after count more levels.</summary>
	public static void resumeFreeCoinCount(int count){
		freeCoinCount = count;
	}
	
	// ---- store reminders ----
	
	/// <summary>By item type, whether a gun is marked new.</summary>
	public static bool[] getGunRemindState(){
		bool[] state = new bool[4];
		for(int t = 0; t < StoreItemData.Length && t < 4; t++)
			for(int i = 0; i < StoreItemData[t].Length; i++)
				if(StoreItemData[t][i][0] == 1) state[t] = true;
		return state;
	}
	
	public static void setGunRemindData(int type, int id, int state){
		StoreItemData[type][id][0] = state;
	}
	
	/// <summary>Marks new every item not bought and not yet marked that the money now pays for.</summary>
	public static void setAllNewGunRemindData(){
		for(int t = 0; t < StoreItemData.Length; t++)
			for(int i = 0; i < StoreItemData[t].Length; i++)
				if(StoreItemData[t][i][1] == 0 && StoreItemData[t][i][0] == 0 && StoreItemSelect.getMainItemPrice(t, i) <= getPlayerMoney())
					StoreItemData[t][i][0] = 1;
	}
	
	/// <summary>Whether an equipped item's stock (slot 1 aside) is below its limit and the money pays for a buy.</summary>
	public static bool checkBuyBulletRemind(){
		for(int t = 0; t < 4; t++)
			if(t != 1 && playerInfo.EquipmentIndex[t] != -1 && StoreItemSelect.checkSubItem(t, playerInfo.EquipmentIndex[t]) == 0)
				return true;
		return false;
	}
	
	// ---- saving: PlayerPrefs ----
	
	/// <summary>Stores one part of the game into PlayerPrefs (isStore), or loads it from them (new-game values when absent).</summary>
	public static void storeData(StoreDataType type, bool isStore){
		switch(type){
		case StoreDataType.Rating:
			if(isStore){
				PlayerPrefs.SetInt("HasRatingBonus", hasRatingBonus);
				PlayerPrefs.SetInt("PassingCount", currentPassingCount);
			}else{
				hasRatingBonus = PlayerPrefs.GetInt("HasRatingBonus", 0);
				currentPassingCount = PlayerPrefs.GetInt("PassingCount", 3);
			}
			break;
		case StoreDataType.Equipments:
			if(isStore) PlayerPrefs.SetString("StoreItemData", joinRows(StoreItemData));
			else{
				StoreItemData = newStoreItemData();
				splitRows(PlayerPrefs.GetString("StoreItemData", string.Empty), StoreItemData);
			}
			break;
		case StoreDataType.PlayerInfo:
			if(isStore){
				PlayerPrefs.SetInt("Money", playerInfo.money);
				PlayerPrefs.SetString("Equipment", joinRow(playerInfo.EquipmentIndex));
				PlayerPrefs.SetInt("ShowHelpCnt", playerInfo.showHelpCnt);
				PlayerPrefs.SetInt("FreeBullet", playerInfo.freeBullet ? 1 : 0);
				PlayerPrefs.SetInt("FreeGrenade", playerInfo.freeGrenade ? 1 : 0);
				PlayerPrefs.SetString("MainLevelData", joinRows(MainLevelData));
				PlayerPrefs.SetString("LevelEvaluate", joinRows(levelEvaluate));
				PlayerPrefs.SetString("LevelBestScore", joinRows(levelBestScore));
				PlayerPrefs.SetString("Record", joinRow(recordData));
				PlayerPrefs.SetString("Achievement", achievementData);
				PlayerPrefs.SetString("IAPStatus", IAPData.instance.getStatusString());
			}else{
				playerInfo = new PlayerInfo();
				playerInfo.money = PlayerPrefs.GetInt("Money", playerInfo.moneyDefaultValue);
				splitRow(PlayerPrefs.GetString("Equipment", playerInfo.EquipmentDefaultValue), playerInfo.EquipmentIndex);
				playerInfo.showHelpCnt = PlayerPrefs.GetInt("ShowHelpCnt", playerInfo.showHelpCntDefaultValue);
				playerInfo.freeBullet = PlayerPrefs.GetInt("FreeBullet", playerInfo.freeBulletDefaultValue ? 1 : 0) == 1;
				playerInfo.freeGrenade = PlayerPrefs.GetInt("FreeGrenade", playerInfo.freeGrenadeDefaultValue ? 1 : 0) == 1;
				MainLevelData = new int[][]{ new int[stageCount(GameMode.Survival)], new int[stageCount(GameMode.Minigame)], new int[stageCount(GameMode.Campaign)] };
				MainLevelData[(int)MainLevelDataType.Campaign][0] = 1;
				splitRows(PlayerPrefs.GetString("MainLevelData", string.Empty), MainLevelData);
				levelEvaluate = new int[][]{ new int[stageCount(GameMode.Campaign) * LEVELS_PER_STAGE], new int[stageCount(GameMode.Survival)], new int[stageCount(GameMode.Minigame)] };
				levelBestScore = new int[][]{ new int[stageCount(GameMode.Campaign) * LEVELS_PER_STAGE], new int[stageCount(GameMode.Survival)], new int[stageCount(GameMode.Minigame)] };
				splitRows(PlayerPrefs.GetString("LevelEvaluate", string.Empty), levelEvaluate);
				splitRows(PlayerPrefs.GetString("LevelBestScore", string.Empty), levelBestScore);
				recordData = new int[4];
				splitRow(PlayerPrefs.GetString("Record", string.Empty), recordData);
				achievementData = PlayerPrefs.GetString("Achievement", string.Empty);
				IAPData.instance = new IAPData();
				IAPData.instance.setStatusString(PlayerPrefs.GetString("IAPStatus", string.Empty));
			}
			break;
		}
	}
	
	/// <summary>A new game's store: the first rifle, pistol and grenade equipped with their starting stock.</summary>
	static int[][][] newStoreItemData(){
		int[][][] data = new int[LevelData.ItemFullData.Length][][];
		for(int t = 0; t < data.Length; t++){
			data[t] = new int[LevelData.ItemFullData[t].Length][];
			for(int i = 0; i < data[t].Length; i++) data[t][i] = new int[3];
		}
		for(int t = 0; t < 3; t++){
			data[t][0][1] = 2;
			data[t][0][2] = int.Parse(LevelData.ItemFullData[t][0][LevelData.ITEM_SUBITEM_BONUS]);
		}
		return data;
	}
	
	/// <summary>Writes the whole game (every part of storeData) to disk.</summary>
	public static void writeFile(){
		storeData(StoreDataType.PlayerInfo, true);
		storeData(StoreDataType.Equipments, true);
		storeData(StoreDataType.Rating, true);
		PlayerPrefs.Save();
	}
	
	/// <summary>Hands the saved game on to the cloud save (the sign-in listener) when Google Play Games is switched on.</summary>
	public static void setCloudData(){
		if(!useGPGS || MyGPGSEventListener.Instance == null) return;
		string data = "Money=" + playerInfo.money + "\nEquipment=" + joinRow(playerInfo.EquipmentIndex) + "\nStoreItemData=" + joinRows(StoreItemData)
			+ "\nMainLevelData=" + joinRows(MainLevelData) + "\nLevelEvaluate=" + joinRows(levelEvaluate) + "\nLevelBestScore=" + joinRows(levelBestScore);
		MyGPGSEventListener listener = MyGPGSEventListener.Instance;
		listener.StartCoroutine(listener.doGameSaveData(MyGPGSEventListener.SLOT_KEY2, MyGPGSEventListener.SLOT_DESC2, data));
	}
	
	static string joinRow(int[] row){
		string[] s = new string[row.Length];
		for(int i = 0; i < row.Length; i++) s[i] = row[i].ToString();
		return string.Join(",", s);
	}
	
	static void splitRow(string text, int[] row){
		if(text.Length == 0) return;
		string[] s = text.Split(',');
		for(int i = 0; i < s.Length && i < row.Length; i++) row[i] = int.Parse(s[i]);
	}
	
	static string joinRows(int[][] rows){
		string[] s = new string[rows.Length];
		for(int i = 0; i < rows.Length; i++) s[i] = joinRow(rows[i]);
		return string.Join(";", s);
	}
	
	static void splitRows(string text, int[][] rows){
		if(text.Length == 0) return;
		string[] s = text.Split(';');
		for(int i = 0; i < s.Length && i < rows.Length; i++) splitRow(s[i], rows[i]);
	}
	
	static string joinRows(int[][][] table){
		string[] s = new string[table.Length];
		for(int i = 0; i < table.Length; i++) s[i] = joinRows(table[i]).Replace(";", "/");
		return string.Join("|", s);
	}
	
	static void splitRows(string text, int[][][] table){
		if(text.Length == 0) return;
		string[] s = text.Split('|');
		for(int i = 0; i < s.Length && i < table.Length; i++) splitRows(s[i].Replace("/", ";"), table[i]);
	}
	
	// ---- menus: promotion, referral (menu scenes) ----
	
	/// <summary>The player's own referral ID, shown on the VIP referral page: letters and digits of the
	/// device's identifier, as many as a recommender ID may have (7).</summary>
	public static string userIDBBS {
		get {
			string id = string.Empty;
			foreach(char c in SystemInfo.deviceUniqueIdentifier)
				if(char.IsLetterOrDigit(c) && id.Length < 7) id += c;
			return id;
		}
	}
	
	/// <summary>Records the promotion page's answer: downloaded or not (Later).</summary>
	public static void receivedPromotion(bool downloaded){
		PlayerPrefs.SetInt("ReceivedPromotion", downloaded ? 1 : 0);
		PlayerPrefs.Save();
		if(Debug.isDebugBuild)Debug.Log("receivedPromotion " + (downloaded ? "downloaded" : "not downloaded"));
	}
	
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
	
	/// <summary>Once when the game starts: sign-in and the owned-products query, each when switched on.</summary>
	void Start(){
		if(useGPGS && MyGPGSEventListener.Instance != null) StartCoroutine(signIn(MyGPGSEventListener.Instance));
		if(useAndroidIAB && MyGoogleIABEventListener.Instance != null) StartCoroutine(restorePurchases(MyGoogleIABEventListener.Instance));
	}
	
	/// <summary>Signs in, then checks the saved slot if signed in.</summary>
	IEnumerator signIn(MyGPGSEventListener listener){
		yield return listener.StartCoroutine(listener.authenticate());
		if(listener.isAuthenticationSucceeded) yield return listener.StartCoroutine(listener.checkGameSaveData(MyGPGSEventListener.SLOT_KEY2));
	}
	
	/// <summary>Starts billing, then asks which products are owned and their prices if billing is supported.</summary>
	IEnumerator restorePurchases(MyGoogleIABEventListener listener){
		yield return listener.StartCoroutine(listener.IABInit());
		if(listener.isBillingSupported) yield return listener.StartCoroutine(listener.queryInventory(IAPData.ProductID));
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
