/*
 * Holds input flags in static fields that every caller shares. Key handling depends on a per-frame
 * order: checkKey latches the pressed state while any key is held, a consumer that acts on it
 * calls Used, and updateKey then clears both flags. If updateKey is not called, the pressed state
 * stays latched after the key is released.
 */
using UnityEngine;

namespace Paladin
{
	namespace Util
	{
		public class KeyEvent
		{
			private static bool isKeyUsed = false;
			private static bool isButtonClicked = false;
			private static bool isOnButtonFlag = false;
			private static bool isOnGUIFlag = false;
		
			public static bool getButtonClicked()
			{
				return isButtonClicked;
			}

			public static void setButtonClicked(bool flag)
			{
				isButtonClicked = flag;
				// Setting true also raises the on-button flag, while setting false leaves that
				// flag unchanged.
				if (flag)
				{
					setOnButtonFlag(flag);
				}
			}

			public static bool getOnButtonFlag()
			{
				return isOnButtonFlag;
			}

			public static void setOnButtonFlag(bool flag)
			{
				isOnButtonFlag = flag;
			}

			public static bool getOnGUIFlag()
			{
				return isOnGUIFlag;
			}

			public static void setOnGUIFlag(Rect[] rect)
			{
				// Reads Event.current, so it must run inside OnGUI; an empty array leaves the flag
				// false.
				isOnGUIFlag = false;
				for (int i=0; i<rect.Length; i++)
				{
					if (rect[i].Contains(Event.current.mousePosition))
					{
						isOnGUIFlag = true;
						break;
					}
				}
			}

			private static bool isKeyPressed = false;

			public static void checkKey()
			{
				if (Input.anyKey)
				{
					isKeyPressed = true;
					isKeyUsed = false;
				}
			}

			public static void updateKey()
			{
				if (isKeyUsed)
				{
					isKeyPressed = false;
					isKeyUsed = false;
				}
			}

			public static void Used()
			{
				isKeyUsed = true;
			}
			public static bool isAnyKey()
			{
				return isKeyPressed;
			}

			public static bool isUsed()
			{
				return isKeyUsed;
			}

			public static void resetKey()
			{
				isKeyPressed = false;
				isKeyUsed = false;
			}
		}
	}
} //namespace Paladin
