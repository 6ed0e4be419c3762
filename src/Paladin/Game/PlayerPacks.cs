/*
 * Groups a player's equipment, skill and style packs, each a TPackBase subclass sized from one
 * entry of the constructor's count array, and fills all three from row tables.
 */
using UnityEngine;

namespace Paladin.Game
{
    public class PlayerPacks
    {
        public const int PACK_EQUIPMENT = 0;
        public const int PACK_SKILLS = 1;
        public const int PACK_STYLES = 2;

        public PackEquipment _equipments;
        public PackSkill _skills;
        public PackStyle _styles;

        /// <summary>
        /// Counts are read at PACK_EQUIPMENT, PACK_SKILLS and PACK_STYLES, so the array needs at
        /// least three entries.
        /// </summary>
        public PlayerPacks(int[] item_num)
        {
            this._equipments=new PackEquipment(item_num[PACK_EQUIPMENT]);
            this._skills=new PackSkill(item_num[PACK_SKILLS]);
            this._styles=new PackStyle(item_num[PACK_STYLES]);
        }
        public bool setdata(string[][][] data)
        {
            // The && chain stops at the first addItem that returns false, which leaves the later
            // packs unfilled.
            if (this._equipments.addItem (data [PACK_EQUIPMENT],false) && 
                this._skills.addItem (data [PACK_SKILLS],false) && 
                this._styles.addItem (data [PACK_STYLES],false)
            )
            {
                return true;
            }
            return false;
        }
        public bool setdata(string[][] dataEquipment,string[][] dataSkill,string[][] dataStyle)
        {
            if (this._equipments.addItem (dataEquipment,false) && 
                this._skills.addItem (dataSkill,false) && 
                this._styles.addItem (dataStyle,false)
            )
            {
                return true;
            }
            return false;
        }
    }
}
