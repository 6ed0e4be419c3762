/*
 * Pairs a GUITexture with focus, click and enable flags; reset clears both interaction flags and
 * applies the given tint.
 */
using UnityEngine;

namespace Paladin.GUI
{
	public class CustomButton
	{
		public bool itemFocused;
		public bool itemClicked;
		public bool enable;
        public GUITexture guiTexture;

		public CustomButton(GUITexture guiTexture)
		{
			this.guiTexture = guiTexture;
		}

        public void reset(Color _color)
        {
            itemFocused = false;
            itemClicked = false;
            guiTexture.color = _color;
        }
	}
}
