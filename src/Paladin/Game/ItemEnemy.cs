/*
 * Enemy entry read from a nine-column row, keeping the ID from column 0 and an occupy status from
 * column 7, and sorted by status before ID.
 */
using System;
using UnityEngine;

namespace Paladin.Game
{
	public class ItemEnemy : ItemBase, IComparable<ItemEnemy>
	{
        public string Occupy_status;

        public ItemEnemy()
        {
            columnCheck = 9;
        }
        public override void setdata(String[] data)
        {
            base.setdata(data);
            if (data == null || data.Length != columnCheck)
            {
                if(Debug.isDebugBuild) Debug.Log("ItemEnemy Data is illegal");
            }
            Item_ID = data [0];

            setOccupyStatus (data[7]);

            if (Debug.isDebugBuild) Debug.Log("ItemEnemy setdata = " + this);
        }

        /// <summary>
        /// Writes into the stored row itself, which is the array passed to setdata, so setdata must
        /// run first and the caller's row changes too.
        /// </summary>
        public void setOccupyStatus (string Occupy)
        {
            this._data [7] = Occupy;
            this.Occupy_status = _data [7];
        }
        public override string[] packageData()
        {
            return new string[]{string.Empty};
        }
        public override void clearData()
        {

        }
        // for packs to sort.
        public int CompareTo (ItemEnemy other)
        {
            // Equal statuses fall back to the ID, so sorting a List<ItemEnemy> groups entries by
            // status and orders each group by ID.
            if (this.Occupy_status.CompareTo (other.Occupy_status) == 0)
            {
                return this.Item_ID.CompareTo (other.Item_ID);
            }
            return this.Occupy_status.CompareTo (other.Occupy_status);
        }
	}
}
