/*
 * Player attribute set that stores its table through AttributeBase and, like it, packages to a
 * single empty string.
 */
using UnityEngine;

namespace Paladin.Game
{
	public class PlayerAttribute : AttributeBase
	{
		public PlayerAttribute ()
		{
		}
        public override void setdata(string[][] data)
        {
            base.setdata(data);
        }
        public override string[] packageData()
        {
            return new string[]{string.Empty};
        }
	}
}
