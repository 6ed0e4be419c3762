/*
 * Troop entry read from a four-column row, keeping only the ID from column 0 and sorting by it.
 */
using System;
using UnityEngine;

namespace Paladin.Game
{
    public class ItemTroop : ItemBase, IComparable<ItemTroop>
	{
        public string Occupy_status;

        public ItemTroop()
        {
            // Four matches the row that ItemPlayer.getItemTroop builds from its columns 0, 2, 4
            // and 6.
            columnCheck = 4;
        }
        public override void setdata(String[] data)
        {
            base.setdata(data);
            if (data == null || data.Length != columnCheck)
            {
                if(Debug.isDebugBuild) Debug.Log("ItemTroop Data is illegal");
            }
            Item_ID = data [0];

            if (Debug.isDebugBuild) Debug.Log("ItemTroop setdata = " + this);
        }
        public override string[] packageData()
        {
            return new string[]{string.Empty};
        }
        public override void clearData()
        {

        }
        // for packs to sort.
        public int CompareTo (ItemTroop other)
        {
            // IDs compare as strings, so "10" sorts before "9".
            return this.Item_ID.CompareTo (other.Item_ID);
        }
	}
}
