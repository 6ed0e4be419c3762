/*
 * Equipment entry read from a seven-column row: column 0 is the ID, column 1 the name, columns 2
 * to 5 the four attributes and column 6 the single requirement.
 */
using System;
using UnityEngine;

namespace Paladin.Game
{
    public class ItemEquipment : ItemBase, IComparable<ItemEquipment>
	{
        public ItemEquipment()
        {
            columnCheck = 7;
            // These array sizes set how many columns setdata reads, so changing them shifts the
            // requirement column.
            Item_Attributes = new string[4];
            Item_Requires = new string[1];
        }
        public override void setdata(String[] data)
        {
            base.setdata(data);
            if (data == null || data.Length != columnCheck)
            {
                if(Debug.isDebugBuild) Debug.Log("ItemEquipment Data is illegal");
            }
            Item_ID = data [0];
            Item_Name = data [1];
            
            // Attributes start at column 2, so attribute i is column 2+i; the requirement loop
            // begins right after them, at column 6.
            for (int i = 0; i < Item_Attributes.Length; i++)
            {
                Item_Attributes[i]=data[2+i];
            }
            for (int i = 0; i < Item_Requires.Length; i++)
            {
                Item_Requires[i]=data[2 + Item_Attributes.Length+i];
            }

            if (Debug.isDebugBuild) Debug.Log("ItemEquipment setdata = " + this);
        }
        public override string[] packageData()
        {
            return new string[]{string.Empty};
        }
        public override void clearData()
        {

        }
        // for packs to sort.
        public int CompareTo (ItemEquipment other)
        {
            // Sorting a List<ItemEquipment> uses this ID comparison.
            return this.Item_ID.CompareTo (other.Item_ID);
        }
	}
}
