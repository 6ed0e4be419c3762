/*
 * Holds the resource names of a font and of its material, which dialogs load for their labels.
 */
using UnityEngine;

namespace Paladin.GUI
{
	public class CustomFont
	{
		public string _font_name;
		public string _font_material;
		
		public CustomFont(string font_name, string font_material)
		{
			_font_name = font_name;
			_font_material = font_material;
		}
	}
}
