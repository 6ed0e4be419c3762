/*
 * Player pack on TPackBase that builds ItemPlayer entries from rows and reads an entry's ID from
 * the base's _packs by position.
 */
using UnityEngine;

namespace Paladin.Game
{
	public class PlayerList : TPackBase<ItemPlayer>
	{
		public PlayerList (int item_num) : base (item_num)
		{
		}
        public override ItemPlayer generateObject(string[] data)
        {
            ItemPlayer item=new ItemPlayer ();
            item.setdata(data);
            return item;
        }
        /// <summary>
        /// The index must lie within _packs.
        /// </summary>
        public override string getItemID (int index)
        {
            if (Debug.isDebugBuild) Debug.Log("PlayerList getItemID = " + _packs[index].Item_ID);
            return  _packs[index].Item_ID;
        }
	}
}
