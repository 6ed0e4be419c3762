/*
 * Shared GUI constants: the button colours that Utility's focus and click checks put on a GUITexture
 * (0.5 grey is a GUITexture's own colour), the two colours the Xperia Play highlight swings between,
 * and the font table. A font column is ScreenParameter.getCustomFontSize() plus a component's
 * FontSize step: 0 XLARGE, 1 LARGE, 2 MIDDLE, 3 SMALL, then smaller, and 7 XXLARGE.
 * Row 0 holds the font resource, row 1 its material.
 */
using UnityEngine;

namespace Paladin
{
	namespace Util
	{
		public class ConstParameter
		{
			public static readonly Color COLOR_NORMAL = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			public static readonly Color COLOR_FOCUSED = new Color(0.65f, 0.65f, 0.65f, 0.5f);
			public static readonly Color COLOR_CLICKED = new Color(0.35f, 0.35f, 0.35f, 0.5f);
			// Pages tell a disabled button by this colour, so it must differ from every other.
			public static readonly Color COLOR_DISABLED = new Color(0.25f, 0.25f, 0.25f, 0.35f);
			public static readonly Color COLOR_HIGH_FOCUSED = new Color(0.85f, 0.85f, 0.85f, 0.5f);
			public static readonly Color COLOR_HIGH_CLICKED = new Color(0.55f, 0.55f, 0.55f, 0.5f);
			
			public static readonly string[,] CUSTOM_FONT = new string[,] {
				{"Font/Normal_48", "Font/Normal_36", "Font/Normal_28", "Font/Normal_20", "Font/Normal_16", "Font/Normal_14", "Font/Normal_12", "Font/Normal_64"},
				{"Font/Normal_48_Mat", "Font/Normal_36_Mat", "Font/Normal_28_Mat", "Font/Normal_20_Mat", "Font/Normal_16_Mat", "Font/Normal_14_Mat", "Font/Normal_12_Mat", "Font/Normal_64_Mat"}
			};
			
			// One table per AdjustFontSizeNew.CUSTOMFONT_KIND: Normal is CUSTOM_FONT, then Number.
			public static readonly string[][,] ALL_CUSTOM_FONT = new string[][,] {
				CUSTOM_FONT,
				new string[,] {
					{"Font/Number_48", "Font/Number_36", "Font/Number_28", "Font/Number_20", "Font/Number_16", "Font/Number_14", "Font/Number_12", "Font/Number_64"},
					{"Font/Number_48_Mat", "Font/Number_36_Mat", "Font/Number_28_Mat", "Font/Number_20_Mat", "Font/Number_16_Mat", "Font/Number_14_Mat", "Font/Number_12_Mat", "Font/Number_64_Mat"}
				}
			};
		}
	}
}
