/*
 * Player entry read from a nine-column row, with its ID in column 0, that can produce a troop item
 * from part of its row.
 */
using System;
using UnityEngine;

namespace Paladin.Game
{
    public class ItemPlayer : ItemBase, IComparable<ItemPlayer>
	{
        public ItemPlayer()
        {
            columnCheck = 9;
        }
        public override void setdata(String[] data)
        {
            base.setdata(data);
            if (data == null || data.Length != columnCheck)
            {
                if(Debug.isDebugBuild) Debug.Log("ItemPlayer Data is illegal");
            }
            Item_ID = data [0];
            if (Debug.isDebugBuild) Debug.Log("ItemPlayer setdata Item_ID = " + Item_ID);
        }

        /// <summary>
        /// Builds a four-column ItemTroop from columns 0, 2, 4 and 6 of the stored row and gives it
        /// this item's image and URL, so no second load is needed. Returns null before setdata has
        /// run.
        /// </summary>
        public ItemTroop getItemTroop ()
        {
            ItemTroop itemtroop = null;
            if (_data != null)
            {
                itemtroop = new ItemTroop ();
                itemtroop.setdata (new string[]{_data[0],_data[2],_data[4],_data[6]});
                itemtroop.Item_Texture = Item_Texture;
                itemtroop.Item_Texture_Url = Item_Texture_Url;
            }
            return itemtroop;
        }
        public override string[] packageData()
        {
            return new string[]{string.Empty};
        }
        public override void clearData()
        {

        }
        // for packs to sort.
        public int CompareTo (ItemPlayer other)
        {
            return this.Item_ID.CompareTo (other.Item_ID);
        }
	}
}
