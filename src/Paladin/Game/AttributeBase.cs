/*
 * Stores a table of string rows as an attribute set; subclasses override setdata, and packageData
 * here returns one empty string.
 */
using UnityEngine;

namespace Paladin.Game
{
	public class AttributeBase
	{
        public string[][] _attributes;
		public AttributeBase()
		{
		}
        public virtual void setdata(string[][] data)
        {
            _attributes = data;
        }
        public virtual string[] packageData()
        {
            return new string[]{string.Empty};
        }
    }
}
