/*
 * Keeps a player's equipment, skills and styles in three lists, each with its own capacity taken
 * from the constructor. Rows arrive as string arrays and become items through each item type's
 * setdata; an add fails once its list is full, and a removal takes an index. Lists are re-sorted
 * through their item type's CompareTo, which is Item_ID order for all three, so an item's index
 * can change after any sorted add or any removal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Paladin.Game
{
    public class ItemPack
    {
        /// <summary>
        /// Positions used both for the capacity array and for the outer index of the three-level
        /// setdata input.
        /// </summary>
        public const int PACK_EQUIPMENT = 0;
        public const int PACK_SKILLS = 1;
        public const int PACK_STYLES = 2;

        private List<ItemEquipment> _equipments;
        private List<ItemSkill> _skills;
        private List<ItemStyle> _styles;

        public int max_equipments_count ;
        public int max_skills_count ;
        public int max_styles_count ;

        /// <summary>
        /// Needs at least three counts in PACK_* order; a count of zero makes that list reject
        /// every add.
        /// </summary>
        public ItemPack(int[] item_num)
        {
            this.max_equipments_count=item_num[0];
            this.max_skills_count=item_num[1];
            this.max_styles_count=item_num[2];

            this._equipments = new List<ItemEquipment> ();
            this._skills = new List<ItemSkill> ();
            this._styles = new List<ItemStyle> ();

        }
        public bool setdata(string[][][] data)
        {
            // The && chain stops at the first failure, so if equipment overflows, skills and
            // styles are not loaded at all, while rows already added stay.
            if (setEquipment(data[PACK_EQUIPMENT]) && setSkill(data[PACK_SKILLS]) && setStyle(data[PACK_STYLES]))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as the three-level overload, with the three tables passed separately and the same
        /// stop-at-first-failure order.
        /// </summary>
        public bool setdata(string[][] dataEquipment,string[][] dataSkill,string[][] dataStyle)
        {
            if (setEquipment(dataEquipment) && setSkill(dataSkill) && setStyle(dataStyle))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// An index other than the three PACK_* values returns false and changes nothing.
        /// </summary>
        public bool setdata(int pack_index,string[][] data)
        {
            switch (pack_index)
            {
                case ItemPack.PACK_EQUIPMENT:
                    return setEquipment(data);
                case ItemPack.PACK_SKILLS:
                    return setSkill(data);
                case ItemPack.PACK_STYLES:
                    return setStyle(data);
            }
            return false;
        }
        /// <summary>
        /// Single-row version: adds one row to the chosen list and sorts that list only when doSort
        /// is true.
        /// </summary>
        public bool setdata(int pack_index, String[] data, bool doSort)
        {
            switch (pack_index)
            {
                case ItemPack.PACK_EQUIPMENT:
                    return setEquipment(data,doSort);
                case ItemPack.PACK_SKILLS:
                    return setSkill(data,doSort);
                case ItemPack.PACK_STYLES:
                    return setStyle(data,doSort);
            }
            return false;
        }
        /// <summary>
        /// Adds rows one by one without sorting and sorts once at the end. On the first full-list
        /// failure it still sorts and returns false, keeping the rows already added; for example,
        /// capacity 3 with five rows adds three, fails on the fourth and never reaches the fifth.
        /// </summary>
        public bool setEquipment(string[][] data)
        {
            for(int i=0;i<data.Length;i++)
            {
                if(!setEquipment(data[i],false))
                {
                    _equipments.Sort();
                    return false;
                }
            }
            _equipments.Sort();
            return true;
        }

        /// <summary>
        /// The capacity check comes before the row is parsed, so a full list never creates an item;
        /// passing doSort false lets a caller add many rows and sort once afterwards.
        /// </summary>
        public bool setEquipment(String[] data, bool doSort)
        {
            if (this._equipments.Count < this.max_equipments_count)
            {
                ItemEquipment itemequipment = new ItemEquipment ();
                itemequipment.setdata (data);
                this._equipments.Add (itemequipment);
                if (doSort)
                {
                    this._equipments.Sort ();
                }
                if (Debug.isDebugBuild) Debug.Log ("setEquipment Success! _equipments.Count = " + this._equipments.Count);
                return true;
            } else
            {
                if (Debug.isDebugBuild) Debug.Log ("setEquipment Fail! EquipmentPacks is Full");
            }
            return false;
        }

        public bool removeEquipment (int index)
        {
            // Accepts only 0 <= index < Count; for example, with two items an index of 2 or -1
            // logs and returns false.
            if (this._equipments.Count != 0 && index >= 0 && index < this._equipments.Count)
            {
                this._equipments.RemoveAt (index);
                this._equipments.Sort ();
                if (Debug.isDebugBuild) Debug.Log ("removeEquipment Success! _equipments.Count = " + this._equipments.Count);
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) Debug.Log ("removeEquipment Fail! Illegle Index = " + index);
            }
            return false;
        }

        public ItemEquipment getEquipment (int index)
        {
            // No bounds check here; an index outside the list makes List throw
            // ArgumentOutOfRangeException.
            return this._equipments [index];
        }
        /// <summary>
        /// Same add-then-sort-once pattern as setEquipment, bounded by max_skills_count.
        /// </summary>
        public bool setSkill(string[][] data)
        {
            for(int i=0;i<data.Length;i++)
            {
                if(!setSkill(data[i],false))
                {
                    _skills.Sort();
                    return false;
                }
            }
            _skills.Sort();
            return true;
        }

        /// <summary>
        /// Parses an eight-column skill row; as for equipment, the full-list check comes first.
        /// </summary>
        public bool setSkill(string[] data, bool doSort)
        {
            if (this._skills.Count < this.max_skills_count)
            {
                ItemSkill itemskill = new ItemSkill ();
                itemskill.setdata (data);
                this._skills.Add (itemskill);
                if (doSort)
                {
                    this._skills.Sort ();
                }
                if (Debug.isDebugBuild) Debug.Log ("setSkill Success! _skills.Count = " + this._skills.Count);
                return true;
            } else
            {
                if (Debug.isDebugBuild) Debug.Log ("setSkill Fail! SkillPacks is Full");
            }
            return false;
        }

        /// <summary>
        /// Same bounds rule as removeEquipment, applied to the skill list.
        /// </summary>
        public bool removeSkill (int index)
        {
            if (this._skills.Count != 0 && index >= 0 && index < this._skills.Count)
            {
                this._skills.RemoveAt (index);
                this._skills.Sort ();
                if (Debug.isDebugBuild) Debug.Log ("removeSkill Success! _skills.Count = " + this._skills.Count);
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) Debug.Log ("removeSkill Fail! Illegle Index = " + index);
            }
            return false;
        }

        /// <summary>
        /// Throws on an out-of-range index, like getEquipment.
        /// </summary>
        public ItemSkill getSkill (int index)
        {
            return this._skills [index];
        }
        /// <summary>
        /// Same pattern for styles, bounded by max_styles_count.
        /// </summary>
        public bool setStyle(string[][] data)
        {
            for(int i=0;i<data.Length;i++)
            {
                if(!setStyle(data[i],false))
                {
                    _styles.Sort();
                    return false;
                }
            }
            _styles.Sort();
            return true;
        }
        /// <summary>
        /// Parses a ten-column style row when the style list has room.
        /// </summary>
        public bool setStyle(String[] data, bool doSort)
        {
            if (this._styles.Count < this.max_styles_count)
            {
                ItemStyle itemstyle = new ItemStyle ();
                itemstyle.setdata (data);
                this._styles.Add (itemstyle);
                if (doSort)
                {
                    this._styles.Sort ();
                }
                if (Debug.isDebugBuild) Debug.Log ("setStyle Success! _styles.Count = " + this._styles.Count);
                return true;
            }else
            {
                if (Debug.isDebugBuild) Debug.Log ("setStyle Fail! StylePacks is Full");
            }
            return false;
        }

        /// <summary>
        /// Same bounds rule, applied to the style list.
        /// </summary>
        public bool removeStyle (int index)
        {
            if (this._styles.Count != 0 && index >= 0 && index < this._styles.Count)
            {
                this._styles.RemoveAt (index);
                this._styles.Sort ();
                if (Debug.isDebugBuild) Debug.Log ("removeStyle Success! _styles.Count = " + this._styles.Count);
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) Debug.Log ("removeStyle Fail! Illegle Index = " + index);
            }
            return false;
        }

        public ItemStyle getStyle (int index)
        {
            // Throws on an out-of-range index.
            return this._styles [index];
        }
    }
}
