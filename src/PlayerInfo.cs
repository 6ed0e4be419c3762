/*
 * Holds one player's serializable state (money, equipped items, help count, free-ammo flags) and
 * the combat stats for one game, and moves ammo and armour between live fields and the stored
 * counts in ConstInstance.StoreItemData. Slots 0–2 of EquipmentIndex pick ammo-bearing items and
 * slot 3 picks armour, with -1 meaning the slot is empty. bulletCurrentCount is the loaded amount
 * and bulletCurrentTotal the reserve. resetGameInfo loads the stored counts through
 * getEquipmentInfo, the update and applyDamage methods change the live values during play, and
 * updateEquipmentInfo writes them back and reports whether a restock is due.
 */
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class PlayerInfo
{

	/// <summary>
	/// Shared by all instances; it is the ceiling for updateHP and the value that checkSupplyInfo
	/// compares hp against.
	/// </summary>
	[System.NonSerialized]public static float MAX_HP = 100f;
	public float hp ;
	public float defent ;
	public int kill ;
	public int hitCount ;
	public int totalShotCount ;
	public int headShotCount ;
	public int killMoney ;
	public int killScore ;
	public float totalHurt ;
	public int hitItemCount ;
	/// <summary>
	/// Per weapon slot 0–2: rounds loaded now. bulletCurrentTotal holds the reserve, and the two
	/// together are compared with each item's limit.
	/// </summary>
	public int[] bulletCurrentCount  = new int[3];
	public int[] bulletCurrentTotal  = new int[3];
	public int[] weaponKills  = new int[3];
	public int bestHitCombo ;
	public int currentHitCombo ;
	public int bestGunKillCombo ;
	public int bestBombKillCombo ;
	public int currentFlashedKillCombo ;
	public int bestFlashedKillCombo ;
	public int headShotKill ;
	/// <summary>
	/// Zero unless either paid-version flag is set; then 100000, or 50000 when the build locale is
	/// ko_KR.
	/// </summary>
	public int moneyDefaultValue  = !((ConstInstance.isPaidVersion || ConstInstance.isXperiaPlayPaid)) ? 0 : ConstInstance.buildLocal != Local.ko_KR ? 100000 : 50000;
	public int money ;
	public string EquipmentDefaultValue  = "0,0,0,-1";
	/// <summary>
	/// Defaults match EquipmentDefaultValue: item 0 in slots 0–2 and no armour in slot 3.
	/// </summary>
	public int[] EquipmentIndex  = new  int[]{0, 0, 0, -1};
	public int showHelpCntDefaultValue  = 3;
	public int showHelpCnt  = 3;
	public bool freeBulletDefaultValue  = false;
	public bool freeBullet  = false;
	public bool freeGrenadeDefaultValue  = false;
	public bool freeGrenade  = false;
	
	public virtual int[] getResult ()
	{
		// Order of the result: damage taken (rounded), hits, kills, head shots, shots, score, kill
		// money, items hit.
		return new int[]{Mathf.RoundToInt(totalHurt), hitCount, kill, headShotCount, totalShotCount, killScore, killMoney, hitItemCount};
	}
	 
	/// <summary>
	/// Starts a game at full hp and reloads ammo and armour from the stored counts before zeroing
	/// the stats.
	/// </summary>
	public virtual void  resetGameInfo ()
	{
		hp = MAX_HP;
		getEquipmentInfo();
		kill = 0;
		hitCount = 0;
		totalShotCount = 0;
		headShotCount = 0;
		totalHurt = 0;
		killMoney = 0;
		killScore = 0;
		hitItemCount = 0;
		weaponKills = new  int[3];
		bestHitCombo = 0;
		currentHitCombo = 0;
		bestGunKillCombo = 0;
		bestBombKillCombo = 0;
		currentFlashedKillCombo = 0;
		bestFlashedKillCombo = 0;
		headShotKill = 0;
	}
	 
	/// <summary>
	/// Unlike the parameterless overload, this leaves ammo untouched and takes hp and armour as
	/// given.
	/// </summary>
	public virtual void  resetGameInfo ( float _hp ,  float _def )
	{
		hp = _hp;
		defent = _def;
		kill = 0;
		hitCount = 0;
		totalShotCount = 0;
		headShotCount = 0;
		totalHurt = 0;
		killMoney = 0;
		killScore = 0;
		hitItemCount = 0;
		weaponKills = new  int[3];
		bestHitCombo = 0;
		currentHitCombo = 0;
		bestGunKillCombo = 0;
		bestBombKillCombo = 0;
		currentFlashedKillCombo = 0;
		bestFlashedKillCombo = 0;
		headShotKill = 0;
	}
	 
	public virtual void  updateHP ( float _hp )
	{
		// Only the upper bound is applied here: with hp 90 and _hp 25 the result is 100.
		hp = Mathf.Min(MAX_HP, hp + _hp);
	}
	 
	/// <summary>
	/// Refills ammo after a revive. Armour is restored to its limit, and grenades get one supply
	/// batch, capped at the limit. Slot 1's reserve total is never changed here, and an empty
	/// slot (-1) is skipped.
	/// </summary>
	public virtual void  doReviveUpdateBullet ()
	{
		// Armour goes straight to its limit, or to 0 when no armour is equipped.
		defent = ((EquipmentIndex[3] == - 1)) ? 0 : UnityBuiltins.parseInt(LevelData.ItemFullData[3][EquipmentIndex[3]][LevelData.ITEM_SUBITEM_LIMIT]);
		if (EquipmentIndex[2] != - 1 && bulletCurrentCount[2] < UnityBuiltins.parseInt(LevelData.ItemFullData[2][EquipmentIndex[2]][LevelData.ITEM_SUBITEM_LIMIT]))
		{
			addSupplyBullet(2);
			if (bulletCurrentCount[2] > UnityBuiltins.parseInt(LevelData.ItemFullData[2][EquipmentIndex[2]][LevelData.ITEM_SUBITEM_LIMIT]))
			{
				bulletCurrentCount[2] = UnityBuiltins.parseInt(LevelData.ItemFullData[2][EquipmentIndex[2]][LevelData.ITEM_SUBITEM_LIMIT]);
			}
		}
		
		// Slot 2 was handled above, so this covers only the two guns.
		for (int i = 0; i < 2; i++)
		{
			if (EquipmentIndex[i] == - 1)
				continue;
			if (bulletCurrentTotal[i] + bulletCurrentCount[i] < UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT]))
			{
				// Below the limit, the magazine is reset to the weapon's first Weapons_Data_List
				// value and the reserve becomes the rest of the limit.
				bulletCurrentCount[i] = (int)LevelData.Weapons_Data_List[i][EquipmentIndex[i]][0];
					
				if (i != 1)
				{
					bulletCurrentTotal[i] = UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT]) - bulletCurrentCount[i];
				}
			}
			else
			{
				// At or above the limit, the magazine is topped up from the reserve. With a size
				// of 30, 10 loaded and 100 in reserve, 20 move over, leaving 30 and 80.
				float supply = Mathf.Min(LevelData.Weapons_Data_List[i][EquipmentIndex[i]][0] - bulletCurrentCount[i], (float)bulletCurrentTotal[i]);			
				bulletCurrentCount[i] = (int)(bulletCurrentCount[i] + supply);
				if (i != 1)
				{
					bulletCurrentTotal[i] = (int)(bulletCurrentTotal[i] - supply);
				}
			}
		}
	}
	 
	public virtual int getReviveCost ()
	{
		int supplyMoney = 0;
		if(ConstInstance.gameMode == GameMode.Campaign){
			// In Campaign the base is ((x+1)*10 + (y+1-5)) * 200, so x 0 and y 2 give (10 - 2) *
			// 200 = 1600. Other modes use (x+1)*10*400, so x 1 gives 8000.
			supplyMoney = (int)(((ConstInstance.getCurrentLevel().x + 1) * 10 + (ConstInstance.getCurrentLevel().y + 1 - 5)) * 200);
		}else{
			supplyMoney = (int)((ConstInstance.getCurrentLevel().x + 1) * 10 * 400);
		}
		for (int i = 0; i < 4; i++)
		{
			// Slot 1 adds nothing, because doReviveUpdateBullet never changes its reserve.
			if (i == 1 || EquipmentIndex[i] == - 1)
				continue;
			int money = 0;
			int quantity = UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT]);
			// Integer division, so a cost of 1000 for 3 units prices each at 333.
			int unitPrice = UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_COST]) / UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_BUYCOUNT]);
			if (i == 2)
			{
				int supply = UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_SUPPLY]);
				// Grenades are billed only up to one supply batch, matching what the revive adds.
				// With a limit of 10, supply 3 and 2 held, quantity becomes 5 and 3 units are
				// charged.
				if (bulletCurrentCount[i] + supply < quantity)
				{
					quantity = bulletCurrentCount[i] + supply;
				}
			}
			if (i == 3)
			{
				// Armour is billed for the gap to its limit, and the float result is truncated.
				money = (int)((quantity - defent) * unitPrice);
			}
			else if (bulletCurrentTotal[i] + bulletCurrentCount[i] < quantity)
			{
				money = (quantity - (bulletCurrentTotal[i] + bulletCurrentCount[i])) * unitPrice;
					
			}
			supplyMoney += money;
		}
		return supplyMoney;
	}
	
	public virtual void  addEquipmentFull ( int idx )
	{
		if (EquipmentIndex[idx] >= 0)
		{
			if (idx == 2)
			{
				// Grenades and armour have no reserve, so their single value is set to the limit.
				bulletCurrentCount[idx] = UnityBuiltins.parseInt(LevelData.ItemFullData[idx][EquipmentIndex[idx]][LevelData.ITEM_SUBITEM_LIMIT]);
			}
			else if (idx == 3)
			{
				defent = UnityBuiltins.parseInt(LevelData.ItemFullData[idx][EquipmentIndex[idx]][LevelData.ITEM_SUBITEM_LIMIT]);
			}
			else
			{
				bulletCurrentCount[idx] = (int)LevelData.Weapons_Data_List[idx][EquipmentIndex[idx]][0];
				bulletCurrentTotal[idx] = UnityBuiltins.parseInt(LevelData.ItemFullData[idx][EquipmentIndex[idx]][LevelData.ITEM_SUBITEM_LIMIT]) - bulletCurrentCount[idx];
			}
		}
	}
	
	public virtual void  addSupplyBullet ( int idx )
	{
		if (EquipmentIndex[idx] >= 0)
		{
			if (idx == 2)
			{
				// Slot 2 receives the batch directly as loaded count; other slots get it as
				// reserve. Either way the total stops at 999.
				bulletCurrentCount[idx] = Mathf.Min(999, bulletCurrentCount[idx] + UnityBuiltins.parseInt(LevelData.ItemFullData[idx][EquipmentIndex[idx]][LevelData.ITEM_SUBITEM_SUPPLY]));
			}
			else
			{
				bulletCurrentTotal[idx] = Mathf.Min(999, bulletCurrentTotal[idx] + UnityBuiltins.parseInt(LevelData.ItemFullData[idx][EquipmentIndex[idx]][LevelData.ITEM_SUBITEM_SUPPLY]));
			}
		}
	}
	
	public virtual void  getEquipmentInfo ()
	{
		// Free refills run first, so a free item's stored count is already at its limit before it
		// is read below.
		updateFreeBullet();
		updateFreeGrenade();
		defent = ((EquipmentIndex[3] == - 1)) ? 0 : ConstInstance.StoreItemData[3][EquipmentIndex[3]][2];
		// Fresh zeroed arrays, so each magazine below is filled from empty: supply is min(size,
		// stored).
		bulletCurrentCount = new  int[3];
		bulletCurrentTotal = new  int[3];
		for (int i = 0; i < 3; i++)
		{
			if (EquipmentIndex[i] != - 1)
			{
				// With 50 stored and a size of 30, the slot ends with 30 loaded and 20 in reserve.
				// Slot 1's reserve keeps the full stored count.
				bulletCurrentTotal[i] = ConstInstance.StoreItemData[i][EquipmentIndex[i]][2];
				if (bulletCurrentTotal[i] != 0)
				{
					float supply = Mathf.Min(LevelData.Weapons_Data_List[i][EquipmentIndex[i]][0] - bulletCurrentCount[i], (float)bulletCurrentTotal[i]);
					bulletCurrentCount[i] = (int)(bulletCurrentCount[i] + supply);
					if (i != 1)
					{
						bulletCurrentTotal[i] = (int)(bulletCurrentTotal[i] - supply);
					}
				}
			}
		}
	}
	 
	public virtual bool updateEquipmentInfo ()
	{
		bool needSupply = false;
		if (EquipmentIndex[3] != - 1)
		{
			// Armour is written back truncated to an int. Restock is flagged against the BONUS
			// field, not the limit.
			ConstInstance.StoreItemData[3][EquipmentIndex[3]][2] = (int)defent;
			if (!(defent >= UnityBuiltins.parseInt(LevelData.ItemFullData[3][EquipmentIndex[3]][LevelData.ITEM_SUBITEM_BONUS])))
			{
				needSupply = true;
			}
		}
		for (int i = 0; i < 3; i++)
		{
			if (EquipmentIndex[i] != - 1 && i != 1)
			{
				// Live ammo is written back for slots 0 and 2 only, capped at the limit. Slot 1's
				// stored count is never changed here.
				ConstInstance.StoreItemData[i][EquipmentIndex[i]][2] = Mathf.Min(UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT]), bulletCurrentTotal[i] + bulletCurrentCount[i]);
				if(i == 0){
					// The free refill runs after the write so it overrides the live value, and
					// before the check so a refilled slot is not flagged.
					updateFreeBullet();
				}else if(i == 2){
					updateFreeGrenade();
				}
				if (ConstInstance.StoreItemData[i][EquipmentIndex[i]][2] < UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT]))
				{
					needSupply = true;
				}
			}
		}
		return needSupply;
	}
	 
	public virtual bool[] checkSupplyInfo ()
	{
		bool[] check = new  bool[3];
		for (int i = 0; i < 3; i++)
		{
			if (EquipmentIndex[i] != - 1 && i != 1 && bulletCurrentTotal[i] + bulletCurrentCount[i] < UnityBuiltins.parseInt(LevelData.ItemFullData[i][EquipmentIndex[i]][LevelData.ITEM_SUBITEM_LIMIT]))
			{
				check[i] = true;
			}
		}
		// The result is remapped: [0] is hp below MAX_HP, [1] is slot 0 below its limit, and [2]
		// is slot 2. Slot 1 is never tested.
		check[1] = check[0];
		check[0] = hp < MAX_HP;
		return check;
	}
	 
	public virtual bool[] checkBulletEmpty ()
	{
		bool[] check = new  bool[3];
		for (int i = 0; i < 3; i++)
		{
			if (EquipmentIndex[i] != - 1)
			{
				// An empty slot stays false; an equipped slot is true only when loaded and reserve
				// are both 0.
				check[i] = bulletCurrentTotal[i] + bulletCurrentCount[i] == 0;
			}
		}
		return check;
	}

	public virtual void  updatePlayerMoney ( int updateMoney )
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("PlayerInfo updatePlayerMoney() money = " + money + "+" + updateMoney);
		}
		// No bounds are applied, so a negative amount can take money below zero.
		money += updateMoney;
	}
	 
	public virtual void  updateShowHelpCnt ()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("PlayerInfo updateShowHelpCnt() showHelpCnt = " + showHelpCnt);
		}
		showHelpCnt--;
		if (showHelpCnt < 0)
		{
			// The count stops at 0, so extra calls after it runs out change nothing.
			showHelpCnt = 0;
		}
	}
	
	public virtual void updateKill(){
		kill++;
	}
	public virtual void updateShot(){
		totalShotCount++;
	}
	public virtual void updateHit(bool isHit){
		if(isHit){
			hitCount++;
			currentHitCombo++;
			if(currentHitCombo > bestHitCombo){
				bestHitCombo = currentHitCombo;
			}
		}else{
			// A miss ends the current streak, while bestHitCombo keeps its peak.
			currentHitCombo = 0;
		}
	}
	public virtual void updateheadShot(){
		headShotCount++;
	}
	
	public virtual bool applyDamage ( float damage )
	{
		if (defent > 0)
		{
			// The armour's BLOCK value is a percentage: 40 becomes 0.4, the share of each hit
			// taken by armour.
			float block = UnityBuiltins.parseInt(LevelData.ItemFullData[3][EquipmentIndex[3]][LevelData.ITEM_SUBITEM_BLOCK]);
			block /= 100;
			if (Debug.isDebugBuild)
			{
				Debug.Log("ConstInstance PlayerInfo applyDamage() block=" + block);
			}
			// If the armour cannot cover its share, it is used up, and hp loses the rest of the
			// hit beyond the armour. With defent 10, damage 50 and block 0.4, the armour would
			// need 20, so hp drops by 50 - 10 = 40 and defent goes to 0.
			if (defent - damage * block < 0)
			{
				hp = Mathf.Max(0f, hp - (damage - defent));
				defent = 0;
			}
			else
			{
				// With defent 50, damage 50 and block 0.4, armour falls to 30 and hp loses 30.
				defent = Mathf.Max(0f, defent - damage * block);
				hp = Mathf.Max(0f, hp - damage * (1 - block));
			}
		}
		else
		{
			hp = Mathf.Max(0f, hp - damage);
		}
		// The full damage is recorded, including any part absorbed by armour.
		totalHurt += damage;
		// Returns false once hp falls below 0.5, even though hp itself may still be above zero.
		if (hp < 0.5f)
		{
			return false;
		}
		return true;
	}
	
	public virtual void  updateFreeBullet ()
	{
		if (freeBullet)
		{
			updateFreeBullet(EquipmentIndex[0]);
		}
	}
	
	public virtual void  updateFreeBullet ( int _equipment_index )
	{
		if (freeBullet)
		{
			int eIdx = 0;
          	// The item qualifies when its bonus item id from ShopItemDataSequeue is listed in
          	// FREE_BULLET_ARRAY_DATA; an index of -1 is skipped.
          	if (_equipment_index >= 0 && System.Array.IndexOf(DataSearchUtil.FREE_BULLET_ARRAY_DATA, LevelData.ShopItemDataSequeue[eIdx][_equipment_index][DataSearchUtil.BONUS_ITMEID_IDX]) != -1)
			{
				// Only the stored count is set to the limit; live ammo changes on the next
				// getEquipmentInfo.
				ConstInstance.StoreItemData[eIdx][_equipment_index][2] = UnityBuiltins.parseInt(LevelData.ItemFullData[eIdx][_equipment_index][LevelData.ITEM_SUBITEM_LIMIT]);
			}
		}
	}
	
	public virtual void  updateFreeGrenade ()
	{
		if (freeGrenade)
		{
			updateFreeGrenade(EquipmentIndex[2]);
		}
	}
	
	public virtual void  updateFreeGrenade ( int _equipment_index )
	{
		if (freeGrenade)
		{
			int eFreeGrenadeIdx = 2;
          	// Same test as the bullet version, but on the slot 2 tables and
          	// FREE_GRENADE_ARRAY_DATA.
          	if (_equipment_index >= 0 && System.Array.IndexOf(DataSearchUtil.FREE_GRENADE_ARRAY_DATA, LevelData.ShopItemDataSequeue[eFreeGrenadeIdx][_equipment_index][DataSearchUtil.BONUS_ITMEID_IDX]) != -1)
			{
				ConstInstance.StoreItemData[eFreeGrenadeIdx][_equipment_index][2] = UnityBuiltins.parseInt(LevelData.ItemFullData[eFreeGrenadeIdx][_equipment_index][LevelData.ITEM_SUBITEM_LIMIT]);
			}
		}
	}
	 
	public virtual void  addFreeGrenade ( int _value )
	{
		// Always credits grenade item 0's stored count, capped at its limit, whatever grenade is
		// equipped, and leaves the live counts unchanged.
		ConstInstance.StoreItemData[2][0][2] = Mathf.Min(ConstInstance.StoreItemData[2][0][2] + _value, UnityBuiltins.parseInt(LevelData.ItemFullData[2][0][LevelData.ITEM_SUBITEM_LIMIT]));
	}
}
