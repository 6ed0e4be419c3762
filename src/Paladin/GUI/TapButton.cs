/*
 * A CustomButton on a GUITexture that adds two textures, a front flag and two shared float values.
 */
using UnityEngine;
using Paladin.Util;

namespace Paladin.GUI
{
	public class TapButton : CustomButton
	{
		public static float TabFront = 10;
		public static float TabBehind = 1;
		public bool itemFront;
		public Texture TextureNormal;
		public Texture TextureOn;

		public TapButton (GUITexture guiTexture) : base (guiTexture)
		{
		}
	}
}
