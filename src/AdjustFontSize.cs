using Paladin.Util;
using UnityEngine;

public class AdjustFontSize : MonoBehaviour
{
	public Color FontColor = Color.black;
	public int FontSize = 0;

	void Awake()
	{
		guiText.fontSize = 0;
		ScreenParameter.updateScale (ScreenParameter.SCALE_HEIGHT);
		guiText.font = Resources.Load(ConstParameter.CUSTOM_FONT[0, ScreenParameter.getCustomFontSize() + FontSize]) as Font;
		// A copy, so that the colour below does not change the font's shared material.
		guiText.material = new Material(Resources.Load(ConstParameter.CUSTOM_FONT[1, ScreenParameter.getCustomFontSize() + FontSize]) as Material);
		guiText.material.color = FontColor;
	}
}
