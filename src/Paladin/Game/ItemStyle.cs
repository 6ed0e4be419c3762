/*
 * Style entry read from a ten-column row: ID, name and level in columns 0 to 2, four attributes in
 * columns 3 to 6 and three requirements in columns 7 to 9.
 */
using System;
using UnityEngine;

namespace Paladin.Game
{
    public class ItemStyle : ItemBase, IComparable<ItemStyle>
	{
        public string Item_Level;
        public ItemStyle()
        {
            columnCheck = 10;
            // Changing these sizes moves the columns that setdata reads.
            Item_Attributes = new string[4];
            Item_Requires = new string[3];
        }
        public override void setdata(String[] data)
        {
            base.setdata(data);
            if (data == null || data.Length != columnCheck)
            {
                if(Debug.isDebugBuild) Debug.Log("ItemStyle Data is illegal");
            }
            Item_ID = data [0];
            Item_Name = data [1];
            Item_Level = data [2];
            for (int i = 0; i < Item_Attributes.Length; i++)
            {
                Item_Attributes[i]=data[3+i];
            }
            for (int i = 0; i < Item_Requires.Length; i++)
            {
                // Requirements start after the four attributes, so requirement i is column 7+i;
                // for example, the last requirement is column 9.
                Item_Requires[i]=data[3 + Item_Attributes.Length+i];
            }

            if (Debug.isDebugBuild) Debug.Log("ItemStyle setdata = " + this);
        }
        public override string[] packageData()
        {
            return new string[]{string.Empty};
        }
        public override void clearData()
        {

        }
        // for packs to sort.
        public int CompareTo (ItemStyle other)
        {
            // Style lists sort by ID only.
            return this.Item_ID.CompareTo (other.Item_ID);
        }
	}
}
