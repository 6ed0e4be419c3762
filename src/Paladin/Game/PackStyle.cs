/*
 * Style pack on TPackBase whose generateObject turns a row into an ItemStyle through its
 * ten-column setdata.
 */
using UnityEngine;

namespace Paladin.Game
{
	public class PackStyle : TPackBase<ItemStyle>
	{
		public PackStyle (int item_num) : base (item_num)
		{
		}
        public override ItemStyle generateObject(string[] data)
        {
            ItemStyle item=new ItemStyle();
            item.setdata(data);
            return item;
        }
	}
}
