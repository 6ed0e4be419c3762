/*
 * On wake, loads a font and a private material copy for the attached GUIText from the
 * ALL_CUSTOM_FONT table chosen by fontKind. Row 0 holds the Font and row 1 the Material, at the
 * column given by the screen-based size index plus FontSize.
 */
using Paladin.Util;
using UnityEngine;

public class AdjustFontSizeNew : MonoBehaviour
{
	public enum CUSTOMFONT_KIND {
		Normal = 0,
		Number = 1
	} // CUSTOMFONT_KIND

	public int FontSize = 0;
	public CUSTOMFONT_KIND fontKind = CUSTOMFONT_KIND.Number;
	public bool isUseColor = false;
	public Color FontColor = Color.black;

	void Awake()
	{
		if (Debug.isDebugBuild)
				Debug.Log ("<<" + name + ">> DYNAMIC_LOADING Font");

		guiText.fontSize = 0;
		ScreenParameter.updateScale (ScreenParameter.SCALE_HEIGHT);
		guiText.font = Resources.Load(ConstParameter.ALL_CUSTOM_FONT[(int)fontKind][0, ScreenParameter.getCustomFontSize() + FontSize]) as Font;
		// A copy, so that the colour below does not change the font's shared material.
		guiText.material = new Material(Resources.Load(ConstParameter.ALL_CUSTOM_FONT[(int)fontKind][1, ScreenParameter.getCustomFontSize() + FontSize]) as Material);

		// Without isUseColor, the material keeps the colour it was loaded with.
		if (isUseColor == true)
		    	guiText.material.color = FontColor;
	}
} // end AdjustFontSizeNew
