using UnityEngine;

namespace Paladin
{
	namespace Util
	{
		public class ConstParameter
		{
			//GUITexture tints of a button: as drawn, under the finger, pressed.
			public static Color COLOR_NORMAL = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			public static Color COLOR_FOCUSED = new Color(0.7f, 0.7f, 0.7f, 0.5f);
			public static Color COLOR_CLICKED = new Color(0.3f, 0.3f, 0.3f, 0.5f);
		}
	}
} //namespace Paladin
