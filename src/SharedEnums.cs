/*
 * Shared enumerations for the game: audio delay and priority levels, store, menu and dialog button
 * ids, enemy and model ids, drop items, hit surfaces, locales and distribution channels. Most
 * members carry explicit int values, so they can be stored, compared or cast to numbers. Several
 * UI enums reuse the same numbers for different button groups. A few end in a Max or MAX entry.
 * The enums hold no behavior; other code, such as SubItemInfo comparing ConstInstance.buildLocal
 * with Local.en_US, reads them.
 */
using UnityEngine;
using System;

[Serializable]
public enum AudioDelay{
	Zero		= 0,
	One			= 0 + (44100 / 10),
	Two			= One + (44100 / 10),
	Three		= Two + (44100 / 10),
	Four		= Three + (44100 / 10),
	Five		= Four + (44100 / 10),
	Six			= Five + (44100 / 10),
	Seven		= Six + (44100 / 10),
	Eigth		= Seven + (44100 / 10),
	Nine		= Eigth + (44100 / 10),
	Ten			= Nine + (44100 / 10),
	MAX			= Ten * 10
}

[Serializable]
public enum AudioPriorityKind{
	NORMAL = 0,
	BOOM = 3,
	FIRE = 4,
	MAX = 5,
}

[Serializable]
public enum BARMode{
	Left=0,
	Right=1,
}

[Serializable]
public enum BOOMKIND {
	Normal=	0,
	Flash	=	1,
	BigBomb	=	2,
	
	/// <summary>
	/// Max has no explicit value, so it takes BigBomb + 1 = 3, which equals the number of kinds
	/// declared before it.
	/// </summary>
	Max
}

[Serializable]
public enum CommonStringID{
	ConfirmExit = 0,
	FreeCoin_Dialog = 1,
	FreeCoin_Reward = 2
}

[Serializable]
public enum ConnectState{
	Ready = 0,
	Connecting = 1,
	WaitResult = 2,
	Success = 3,
	TimeUp = 4,
	Fail = 5,
	/// <summary>
	/// Max = 6 equals the number of states before it.
	/// </summary>
	Max = 6
}

[Serializable]
public enum ConstraintAxis{
	X = 0,
	Y = 1,
	Z = 2
}

[Serializable]
public enum ControlStateNPC {
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers,
};

[Serializable]
public enum ControlState_AI_NPC {
	WaitingForMovement,
	MovingCharacter
};

[Serializable]
public enum DG_KIND{
	System = 0,
	Gift = 1
}

[Serializable]
public enum DG_UI{
	Exit = 0,
	Gift1 = 1,
	Gift2 = 2,
	Gift3 = 3
}

[Serializable]
public enum DropItem {
	Medic = 0,
	Ammo = 1,
	Grenade = 2,
	Scope = 3,
	SlowMotion = 4,
	Helmet = 5,
	WalkieTalkie = 6,
	Cash = 7,
	Gold = 8,
}

[Serializable]
public enum Effect_Level{
	Low 			= 0,
	Normal 		= 1,
	High 			= 2,
}

[Serializable]
public enum EnemyID {//section1
	E01_BOMB_FORWARD_1 = 0,
	E01_RIFLE_STAND_FORWARD_2 = 1,
	E01_RIFLE_AIM_FORWARD_3 = 2,
	E01_RIFLE_KNEEL_FORWARD_4 = 3,
	E01_RIFLE_ROLL_FORWARD_5 = 4,
	
	E01_BOMB_UP_1 = 5,
	E01_RIFLE_STAND_UP_2 = 6,
	E01_RIFLE_AIM_UP_3 = 7,
	E01_RIFLE_KNEEL_UP_4 = 8,  //section2
	
	E02_M249_FORWARD_6 = 100,
	E02_M249_KNEEL_FORWARD_7 = 101,
	E02_SNIPER_FORWARD_8 = 102,
	
	E02_M249_UP_5 = 103,
	E02_SNIPER_UP_6 = 104,	    //section3
	
	E03_KNIFE_ZOMBIE_1 = 200,
	E03_KNIFE_ZOMBIE_2 = 201,
	E03_RPG7_FORWARD_9 = 202,
	
	E03_RPG7_UP_7 = 203,	    //section4
	
	E70_HELICOPTER_NORMAL_FLY_1 = 300,
	E70_HELICOPTER_NORMAL_FLY_2 = 301,
	 
	/// <summary>
	/// Block 400 mixes E and M prefixes: E80_CAMERA, M81_OFFICER, M82_PAJAMAS, E83_CAMERA and
	/// E84_CAMERA.
	/// </summary>
	E80_CAMERA = 400, //section6
	
	M81_OFFICER= 401,			
	M82_PAJAMAS = 402,
	E83_CAMERA = 403,
	E84_CAMERA = 404,
	
	E90_ANIMAL_BIRD_FLY = 500,
	E90_ANIMAL_BIRD_RUN = 501,
	E91_ANIMAL_DOG = 502,
	E92_ANIMAL_DEER = 503,
	E93_ANIMAL_DOG2 = 504,	
	E94_ANIMAL_Android = 505,  //section7
	
	E04_AK47_STAND = 600,
	E04_AK47_AIM = 601,
	E04_AK47_KNEEL = 602,
	E04_EAGLE_STAND = 603,
	E04_EAGLE_KNEEL = 604,
	
	E04_AK47_STAND_UP_2 = 605,
	E04_EAGLE_STAND_UP_2 = 606,  //section8
	
	E05_AWP = 700,
	E05_SHOTGUN = 701,
	
	E05_AWP_UP_5 = 702,
	E05_SHOTGUN_UP_5 = 703, //section9
	
	E06_BAT_ZOMBIE_1 = 800,
	E06_GRENADE_FORWARD_1 = 801,
	E06_RPG7_FORWARD_9 = 802,
	
	E06_RPG7_UP_7 = 803,	//section10
	
	E07_EAGLE_KNEEL = 900,
	E07_EAGLE_STAND = 901,
	E07_GRENADE = 902,
	E07_RIFLE_AIM = 903,
	E07_RIFLE_KNEEL = 904,
	
	E07_RIFLE_AIM_UP = 905,
	E07_EAGLE_STAND_UP = 906,  //section11            
	
	E08_THOMPSON = 1000,
	E08_SHOTGUN = 1001,
	
	E08_THOMPSON_UP = 1002, 
	E08_SHOTGUN_UP = 1003, //section12
	
	E09_AXE = 1100,
	E09_RPG7 = 1101,
	
	E09_RPG7_UP = 1102,//section13
	
	E10_SAW_ZOMBIE_1 = 1200,
	E10_GRENADE_FORWARD_1 = 1201,
	E10_RPG7_FORWARD_9 = 1202,
	
	E10_RPG7_UP_7 = 1203,    //section14
	
	E11_M249_FORWARD_6 = 1300,
	E11_M249_KNEEL_FORWARD_7 = 1301,
	E11_SNIPER_FORWARD_8 = 1302,
	
	E11_M249_UP_5 = 1303,
	E11_SNIPER_UP_6 = 1304,	    //section15
	
	E12_AK47_STAND = 1400,
	E12_AK47_AIM = 1401,
	E12_AK47_KNEEL = 1402,
	E12_EAGLE_STAND = 1403,
	E12_EAGLE_KNEEL = 1404,
	
	E12_AK47_STAND_UP_2 = 1405,
	E12_EAGLE_STAND_UP_2 = 1406,  //section16
	
	E13_BOMB_FORWARD_1 = 1500,
	E13_RIFLE_STAND_FORWARD_2 = 1501,
	E13_RIFLE_AIM_FORWARD_3 = 1502,
	E13_RIFLE_KNEEL_FORWARD_4 = 1503,
	E13_RIFLE_ROLL_FORWARD_5 = 1504,
	
	E13_BOMB_UP_1 = 1505,
	E13_RIFLE_STAND_UP_2 = 1506,
	E13_RIFLE_AIM_UP_3 = 1507,
	E13_RIFLE_KNEEL_UP_4 = 1508,  
	
	/// <summary>
	/// Each group from E13 to E18 ends with a BOSS entry after its UP entries, at 1509, 1605, 1704,
	/// 1809, 1905 and 2004.
	/// </summary>
	E13_BOMB_BOSS = 1509,
	
	E14_M249_FORWARD_6 = 1600,
	E14_M249_KNEEL_FORWARD_7 = 1601,
	E14_SNIPER_FORWARD_8 = 1602,
	
	E14_M249_UP_5 = 1603,
	E14_SNIPER_UP_6 = 1604,	
	
	E14_M249_BOSS = 1605,
	    
	E15_KNIFE_ZOMBIE_1 = 1700,
	E15_KNIFE_ZOMBIE_2 = 1701,
	E15_RPG7_FORWARD_9 = 1702,
	
	E15_RPG7_UP_7 = 1703,	
	
	E15_RPG7_BOSS = 1704,
	    
	E16_BOMB_FORWARD_1 = 1800,
	E16_RIFLE_STAND_FORWARD_2 = 1801,
	E16_RIFLE_AIM_FORWARD_3 = 1802,
	E16_RIFLE_KNEEL_FORWARD_4 = 1803,
	E16_RIFLE_ROLL_FORWARD_5 = 1804,
	
	E16_BOMB_UP_1 = 1805,
	E16_RIFLE_STAND_UP_2 = 1806,
	E16_RIFLE_AIM_UP_3 = 1807,
	E16_RIFLE_KNEEL_UP_4 = 1808,  
	
	E16_BOMB_BOSS = 1809,
	
	E17_M249_FORWARD_6 = 1900,
	E17_M249_KNEEL_FORWARD_7 = 1901,
	E17_SNIPER_FORWARD_8 = 1902,
	
	E17_M249_UP_5 = 1903,
	E17_SNIPER_UP_6 = 1904,	
	
	E17_M249_BOSS = 1905,
	    
	E18_KNIFE_ZOMBIE_1 = 2000,
	E18_KNIFE_ZOMBIE_2 = 2001,
	E18_RPG7_FORWARD_9 = 2002,
	
	E18_RPG7_UP_7 = 2003,	
	
	E18_RPG7_BOSS = 2004
}

[Serializable]
public enum EnemyKind {
	FORWARD_All_DISTANCE = 0,
	FORWARD_SHORT_MIDDLE = 1,
	FORWARD_MIDDLE_LONG = 2,
	FORWARD_GRENADE = 3,
	FORWARD_RPG7 = 4,
	FORWARD_All_DISTANCE_KNEEL = 5,
	FORWARD_SHORT_MIDDLE_KNEEL = 6,
	FORWARD_MIDDLE_LONG_KNEEL = 7,
	
	UP_All_DISTANCE = 100,
	UP_SHORT_MIDDLE = 101,
	UP_MIDDLE_LONG = 102,
	UP_GRENADE = 103,
	UP_RPG7 = 104,
	
	ZOMBIE = 200,
	HOSTAGE = 300,
	ANIMAL_RUN = 400,
	ANIMAL_FLY = 401,
	FLY = 500,
	BOSS = 600,
	BOMB_BOSS = 700
}

[Serializable]
public enum VELNENO_Union_Channel{
	Anzhi = 0,
	Common = 999
}

[Serializable]
public enum GHH_UI{
	DownPage = 0,
	UpPage = 0,
	Quit = 0
}

[Serializable]
public enum GLS_KIND{
	GameMode = 0,
	MainLevel = 1,
	SubLevel = 2,
	Return = 3
}

[Serializable]
public enum GLS_UI{
	Campaign = 0,
	MiniGame = 1,
	Survival = 2,
	
	MainLevel1 = 0,
	MainLevel2 = 1,
	MainLevel3 = 2,
	MainLevel4 = 3,
	MainLevel5 = 4,
	MainLevel6 = 5,
	MainLevel7 = 6,
	MainLevel8 = 7,
	MainLevel9 = 8,
	MainLevel10 = 9,
	
	SubLevel1 = 0,
	SubLevel2 = 1,
	SubLevel3 = 2,
	SubLevel4 = 3,
	SubLevel5 = 4,
	SubLevel6 = 5,
	SubLevel7 = 6,
	SubLevel8 = 7,
	SubLevel9 = 8,
	SubLevel10 = 9,
	
	Quit = 0,
	StoreBanner = 1,
	Store = 2
}

[Serializable]
enum GL_SOUND_LIST {
	Button =	0,
	Back	 =	1,
	
	Max
}

[Serializable]
public enum GOH_KIND{
	Page					= 0,
	Quit					= 1,
	Page1Action		= 2,
	Page1Sensitivity	= 3,
	Page1Shake		= 4,
	Page2Sound		= 5,
	Page2Music		= 6,
	Page2Effect		= 7
}

[Serializable]
public enum GOH_UI{
	Control				= 0,
	Effect				= 1,
	Cancel				= 0,
	Accept				= 1,
	RelativePic			= 0,
	TouchPic			= 1,
	Sensitivity			= 0,
	ShakeOff			= 0,
	Shake1				= 1,
	Shake2				= 2,
	Shake3				= 3,
	SoundV				= 0,
	MusicV				= 0,
	EffectNormal		= 0,
	EffectHigh			= 1
}

[Serializable]
public enum GP_UI{
	Resume = 0,
	Option = 1,
	Quit = 2
}

[Serializable]
public enum GRH_KIND{
	FunctionButton = 0,
	SystemButton = 1
}

[Serializable]
public enum GRH_UI{
	TryAgain = 0,
	Store = 1,
	BuyBullet = 2,
	Quit = 0,
	Play = 1
}

[Serializable]
public enum GRP_UI{
	Cancel = 0,
	OK = 1
}

[Serializable]
public enum GR_UI{
	Revive = 0,
	Cancel = 1
}

[Serializable]
public enum GSH_KIND{
	FunctionButton = 0,
	SystemButton = 1,
	IapButton = 2
}

[Serializable]
public enum GSH_UI{
	PrimaryGun = 0,
	Grenade = 1,
	Equipment = 2,
	Quit = 0,
	Play = 1,
	IapBullet = 0,
	IapGrenade = 1
}

[Serializable]
public enum GUP_UI{
	Quit = 0
}

[Serializable]
public enum GWH_UI{
	Button1 = 0,
	Button2 = 1,
	Button3 = 2,
	Button4 = 3,
	Quit = 0
}

/// <summary>
/// Define the game mode of the game
/// </summary>
[Serializable]
public enum GameMode{
	Campaign = 0,
	Survival = 1,
	Minigame = 2
}

[Serializable]
public enum Game_Control{
	Relative		= 0,
	Touch			= 1,
}

[Serializable]
public enum HitType {
	CONCRETE=0,
	WOOD = 1,
	METAL = 2,
	OLD_METAL = 3,
	GLASS = 4,
	GENERIC = 5,
	FRUIT_WHITE = 6,
	FRUIT_RED = 7,
	FRUIT_YELLOW = 8,
}

[Serializable]
public enum IAPConfirmType2{
	Gold1 = 0,
	Gold2 = 1,
	Gold3 = 2,
	FreeBullets = 3,
	FreeGrenade = 4,
	UnlockCampaign = 5,
	UnlockSurvival = 6,
	UnlockMiniGame = 7,
}

[Serializable]
public enum IAP_SOUND_LIST {
	Button	=	0,
	Back		=	1,
	
	Max
}

[Serializable]
public enum IAP_UI{
	Cancel = 0,
	Buy = 1,
}

[Serializable]
public enum Local{
    en_US = 0,
    ja_JP = 1,
    zh_CN = 2,
    zh_TW = 3,
    ko_KR = 4,
}

[Serializable]
enum MH_SOUND_LIST {
	Button	=	0,
	Back		=	1,
	
	Max
}

[Serializable]
public enum MMH_UI{
	Reset = 0,
	Restore = 1,
	RemoveAD = 2,
	GameCenter = 3,
	Gree = 4,
	HelpPage = 5,
	Quit = 6,
	MoreCash = 7,
	MoreGame = 8,
	Link = 9,
	Option = 10,
	Play = 11
}

[Serializable]
enum MM_SOUND_LIST {
	Button	=	0,
	Back		=	1,
	
	Max
}

[Serializable]
public enum Model {
	M01_BOMB = 0,
	M01_RIFLE_STAND = 1,
	M01_RIFLE_AIM = 2,
	M01_RIFLE_KNEEL = 3,
	M01_RIFLE_ROLL = 4,
	
	M02_SNIPER = 5,
	M02_M249 = 6,
	M02_M249_KNEEL = 7,
	
	M03_KNIFE = 8,
	M03_RPG7 = 9,
	
	M04_AK47_STAND = 10,
	M04_AK47_AIM = 11,
	M04_AK47_KNEEL = 12,
	M04_EAGLE_STAND = 13,
	M04_EAGLE_KNEEL = 14,
	
	M05_AWP= 15,
	M05_SHOTGUN= 16,
	
	M06_BAT = 17,
	M06_GRENADE = 18,
	M06_RPG7 = 19,
	
	M07_EAGLE_KNEEL = 20,
	M07_EAGLE_STAND = 21,
	M07_GRENADE = 22,
	M07_RIFLE_AIM = 23,
	M07_RIFLE_KNEEL = 24,
	
	M08_THOMPSON = 25,
	M08_SHOTGUN = 26,
	
	M09_AXE = 27,
	M09_RPG7 = 28,
	
	M10_SAW = 29,
	M10_GRENADE = 30,
	M10_RPG7 = 31,
	
	M11_SNIPER = 32,
	M11_M249 = 33,
	M11_M249_KNEEL = 34,
	
	M12_AK47_STAND = 35,
	M12_AK47_AIM = 36,
	M12_AK47_KNEEL = 37,
	M12_EAGLE_STAND = 38,
	M12_EAGLE_KNEEL = 39,
	
	M13_BOMB = 40,
	M13_BOMB_BOSS = 41,
	M13_RIFLE_AIM = 42,
	M13_RIFLE_KNEEL = 43,
	M13_RIFLE_ROLL = 44,
	M13_RIFLE_STAND = 45,
	
	M14_M249 = 46,
	M14_M249_BOSS = 47,
	M14_M249_KNEEL = 48,
	M14_SNIPER = 49,
	
	M15_KNIFE = 50,
	M15_RPG7 = 51,
	M15_RPG7_BOSS = 52,
	
	M16_BOMB = 53,
	M16_BOMB_BOSS = 54,
	M16_RIFLE_AIM = 55,
	M16_RIFLE_KNEEL = 56,
	M16_RIFLE_ROLL = 57,
	M16_RIFLE_STAND = 58,
	
	M17_M249 = 59,
	M17_M249_BOSS= 60,
	M17_M249_KNEEL = 61,
	M17_SNIPER = 62,
	
	M18_KNIFE = 63,
	M18_RPG7 = 64,
	M18_RPG7_BOSS = 65,
	
	M70_HELICOPTER_NORMAL = 66,
	M70_HELICOPTER_BOSS = 67,
	
	M80_CAMERA = 68,
	M81_OFFICER = 69,
	M82_PAJAMAS = 70,
	M83_CAMERA = 71,
	M84_CAMERA = 72,
	
	M90_ANIMAL_BIRD_FLY = 73,
	M90_ANIMAL_BIRD_RUN = 74,
	M91_ANIMAL_DOG = 75,
	M92_ANIMAL_DEER = 76,
	M93_ANIMAL_DOG2 = 77,
	M94_ANIMAL_Android = 78
}

[Serializable]
public enum OTHER_SOUND_LIST{
	Button = 0,
	Back = 1,
	BuyBullet = 2,
	Error = 3,
	Buy = 4,
	Armor = 5,
	
	Max = 6,
}

[Serializable]
public enum OperatorChannel {
	ADCN = 0,
	Adwo = 1,
	Amazon = 2,
	AndroidMarket = 3,
	APKxyz = 4,
	AppChina = 5,
	GetJar = 6,
	SMart = 7,
	Umeng = 8,
	Samsung = 9,
	SJ91 = 10,
	Jifeng = 11,
	Anzhi = 12,
	Hami = 13,
	Jifeng2 = 14,
	TStore = 15,
	LG = 16,
	KT = 17,
	SJ91NoBanner = 18,
	UmengNoOffwall = 19,
	VELNENO_CM = 20,
	VELNENO_MM = 21,
	VELNENO_CT = 22,
	VELNENO_CU = 23,
	VELNENO_Union = 24,
	VELNENO_Union_CM = 25,
	VELNENO_Union_Mix = 26,
	VELNENO_Union_CM_BaiDu = 27,
	VELNENO_Union_CM_One = 28,
	AppZil = 30,
	UnOffical = 99,
	ASUS = 100,
	HTC = 101,
	Unalis = 102,
	NoAds = 200
}

[Serializable]
public enum OptionButton {
    Tab_Control,
    Tab_Effect,
    Cancel,
    Accept,
}

[Serializable]
public enum OptionMode {
	MainPage,
	GamePage,
	SmallGamePage1,
	SmallGamePage2
}

[Serializable]
public enum PROMOTION_UI{
	Later = 0,
	Download2 = 1,
	DownloadZ = 2
}

[Serializable]
public enum PSM_KIND{
	SystemButton = 0,
	FunctionButton = 1,
	BuyButton = 2
}

[Serializable]
public enum PSM_SOUND_LIST{
	Button = 0,
	Error = 1,
	BuyBullet = 2,
	Back = 3,
	Buy = 4,
	Armor = 5,
	
	Max = 6
}

[Serializable]
public enum PSM_UI{
	Quit = 0,
	Product0 = 1,
	Product1 = 2,
	Product2 = 3,
	Product3 = 4,
	Product4 = 5,
	Product5 = 6,
	Product6 = 7,
	Product7 = 8,
	Buy = 9
}
