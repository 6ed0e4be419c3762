using UnityEngine;

/// <summary>
/// Plain data of the levels and the store: the stage and mode names, and the item tables read by the
/// ammo shop, the weapon store and PlayerInfo. Item types are 0 rifles, 1 pistols, 2 grenades, 3 armour.
/// </summary>
public class LevelData {
	
	// ---- columns of an ItemFullData row ----
	public static int ITEM_ITEM_NAME = 0;
	/// <summary>Price of the item itself in the weapon store.</summary>
	public static int ITEM_COST = 1;
	public static int ITEM_DAMAGE = 2;
	public static int ITEM_FIRERATE = 3;
	public static int ITEM_ACCURACY = 4;
	public static int ITEM_LARGE_TEXTURE = 5;
	public static int ITEM_MINI_TEXTURE = 6;
	public static int ITEM_SUBITEM_TEXTURE = 7;
	public static int ITEM_SUBITEM_TEXT1 = 8;
	public static int ITEM_SUBITEM_TEXT2 = 9;
	/// <summary>Most stock (ammo, grenades or armour points) the item can hold; a plain integer.</summary>
	public static int ITEM_SUBITEM_LIMIT = 10;
	/// <summary>Price of one batch of ITEM_SUBITEM_BUYCOUNT units of stock.</summary>
	public static int ITEM_SUBITEM_COST = 11;
	public static int ITEM_SUBITEM_BUYCOUNT = 12;
	/// <summary>Stock given by one supply batch after a revive.</summary>
	public static int ITEM_SUBITEM_SUPPLY = 13;
	/// <summary>Stock that comes with the item when it is bought.</summary>
	public static int ITEM_SUBITEM_BONUS = 14;
	/// <summary>Armour only: the percent of a hit the armour takes.</summary>
	public static int ITEM_SUBITEM_BLOCK = 15;
	
	public static string[][][] ItemFullData = new string[][][] {
		// rifles
		new string[][] {
			new string[] {"M24",          "0",     "40", "20", "60", "item_l_0_0", "item_s_0_0", "font_store01", "SNIPER AMMO", "10 BULLETS",  "60",  "500", "10", "10", "30", "0"},
			new string[] {"SVD",          "12000", "55", "35", "70", "item_l_0_1", "item_s_0_1", "font_store01", "SNIPER AMMO", "10 BULLETS",  "80",  "800", "10", "10", "40", "0"},
			new string[] {"BARRETT M82",  "30000", "90", "15", "85", "item_l_0_2", "item_s_0_2", "font_store01", "SNIPER AMMO", "5 BULLETS",   "40", "1000",  "5",  "5", "20", "0"},
		},
		// pistols
		new string[][] {
			new string[] {"GLOCK",        "0",     "15", "60", "40", "item_l_1_0", "item_s_1_0", "font_store01", "PISTOL AMMO", "15 BULLETS", "999",  "100", "15", "15", "999", "0"},
			new string[] {"DESERT EAGLE", "8000",  "30", "40", "50", "item_l_1_1", "item_s_1_1", "font_store01", "PISTOL AMMO", "7 BULLETS",  "999",  "200",  "7",  "7", "999", "0"},
		},
		// grenades
		new string[][] {
			new string[] {"FRAG GRENADE",  "0",    "80", "10", "30", "item_l_2_0", "item_s_2_0", "font_store02", "GRENADES", "1 GRENADE", "5", "300", "1", "1", "3", "0"},
			new string[] {"FLASH GRENADE", "5000", "20", "10", "50", "item_l_2_1", "item_s_2_1", "font_store02", "GRENADES", "1 GRENADE", "5", "400", "1", "1", "3", "0"},
		},
		// armour: bought by the point
		new string[][] {
			new string[] {"KEVLAR VEST",  "3000",  "0", "0", "40", "item_l_3_0", "item_s_3_0", "font_store03", "ARMOR", "REPAIR", "100", "20", "1", "20", "100", "40"},
			new string[] {"HEAVY ARMOR",  "9000",  "0", "0", "60", "item_l_3_1", "item_s_3_1", "font_store03", "ARMOR", "REPAIR", "200", "20", "1", "40", "200", "60"},
		},
	};
	
	/// <summary>
	/// Weapon figures by [type][id]: [0] is the clip size (grenades hold all their stock in hand), [1] the
	/// reload time in seconds.
	/// </summary>
	public static float[][][] Weapons_Data_List = new float[][][] {
		new float[][] { new float[] {5f, 2.5f}, new float[] {10f, 2.8f}, new float[] {5f, 3.5f} },
		new float[][] { new float[] {15f, 1.5f}, new float[] {7f, 1.8f} },
		new float[][] { new float[] {99f, 0f}, new float[] {99f, 0f} },
		new float[][] { new float[] {0f, 0f}, new float[] {0f, 0f} },
	};
	
	/// <summary>
	/// Shop rows by [type][id]: [0] the place of the item in its store sheet, [1] its bonus item ID
	/// (DataSearchUtil.BONUS_ITMEID_IDX), which the free bullet and free grenade offers look up.
	/// </summary>
	public static int[][][] ShopItemDataSequeue = new int[][][] {
		new int[][] { new int[] {0, 100}, new int[] {1, 101}, new int[] {2, 102} },
		new int[][] { new int[] {0, 110}, new int[] {1, 111} },
		new int[][] { new int[] {0, 120}, new int[] {1, 121} },
		new int[][] { new int[] {0, 130}, new int[] {1, 131} },
	};
	
	/// <summary>Mode names by GameMode.</summary>
	public static string[] GameMode_Name = { "CAMPAIGN", "SURVIVAL", "MINI GAME" };
	public static string[] GameMode_Name_Texture = { "GUI/font_mode_0", "GUI/font_mode_1", "GUI/font_mode_2" };
	
	/// <summary>Stage names by [GameMode][stage]; the stages of each mode follow ConstInstance.mainLevelName.</summary>
	public static string[][] Stage_Name = new string[][] {
		new string[] { "DOWNTOWN", "HARBOR", "DESERT BASE" },
		new string[] { "DOWNTOWN", "HARBOR", "DESERT BASE" },
		new string[] { "BOTTLE SHOT", "TARGET RUSH" },
	};
	public static string[][] Stage_Name_Texture = new string[][] {
		new string[] { "GUI/font_stage_0", "GUI/font_stage_1", "GUI/font_stage_2" },
		new string[] { "GUI/font_stage_0", "GUI/font_stage_1", "GUI/font_stage_2" },
		new string[] { "GUI/font_stage_S0", "GUI/font_stage_S1" },
	};
}
