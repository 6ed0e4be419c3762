/*
 * A CustomButton that also carries normal and highlighted textures, an original and an adjusted
 * rect, an item type and a description.
 */
using UnityEngine;

namespace Paladin.GUI
{
	public class ItemButton : CustomButton
	{
        public static int ITEMTYPE_EQUIPMENT = 1;
        public static int ITEMTYPE_SKILL = 2;
        /// <summary>
        /// Has no initialiser, so it is 0.
        /// </summary>
        public static int ITEMTYPE_STYLE;

		public Texture	TextureNormal;
		public Texture	TextureOn;
        public Rect RectOriginal;
        public Rect RectAutoAdjust;
        public int ItemType;
        public string Description;

		public ItemButton(GUITexture guiTexture) : base(guiTexture)
        {
            
		}
	}
}
