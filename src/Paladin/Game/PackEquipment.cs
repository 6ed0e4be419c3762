/*
 * Equipment pack on TPackBase whose generateObject turns a row into an ItemEquipment through its
 * seven-column setdata.
 */
using UnityEngine;

namespace Paladin.Game
{
	public class PackEquipment : TPackBase<ItemEquipment>
	{
		public PackEquipment (int item_num) : base (item_num)
		{
		}
        public override ItemEquipment generateObject(string[] data)
        {
            ItemEquipment item=new ItemEquipment();
            item.setdata(data);
            return item;
        }
	}
}
