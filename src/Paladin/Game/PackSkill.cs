/*
 * Skill pack on TPackBase whose generateObject turns a row into an ItemSkill through its
 * eight-column setdata.
 */
using UnityEngine;

namespace Paladin.Game
{
	public class PackSkill : TPackBase<ItemSkill>
	{
		public PackSkill (int item_num) : base (item_num)
		{
		}
        public override ItemSkill generateObject(string[] data)
        {
            ItemSkill item=new ItemSkill();
            item.setdata(data);
            return item;
        }
	}
}
