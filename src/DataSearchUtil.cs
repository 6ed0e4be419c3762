using UnityEngine;

/// <summary>
/// Lookups over LevelData.ShopItemDataSequeue: the column of the bonus item ID, and the bonus item IDs
/// that the free bullet and free grenade purchases keep full.
/// </summary>
public class DataSearchUtil {
	public static int BONUS_ITMEID_IDX = 1;
	
	/// <summary>Rifles whose ammo the free bullet purchase refills.</summary>
	public static int[] FREE_BULLET_ARRAY_DATA = { 100, 101, 102 };
	/// <summary>Grenades the free grenade purchase refills.</summary>
	public static int[] FREE_GRENADE_ARRAY_DATA = { 120, 121 };
}
