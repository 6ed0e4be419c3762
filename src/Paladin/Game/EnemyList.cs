/*
 * Enemy pack on TPackBase whose generateObject builds an ItemEnemy from a nine-column row.
 */
using UnityEngine;

namespace Paladin.Game
{
	public class EnemyList : TPackBase<ItemEnemy>
	{
		public EnemyList (int item_num) : base (item_num)
		{
		}
        public override ItemEnemy generateObject(string[] data)
        {
            ItemEnemy item=new ItemEnemy();
            item.setdata(data);
            return item;
        }
	}
}
