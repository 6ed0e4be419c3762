/*
 * Derives GUI scaling from the ratio of the current screen to a native design size, which is
 * 960x640 unless resetNativeValue sets another. updateScale computes the X and Y ratios for a
 * scale mode. reCalcGUIValue then rebuilds the cell sizes, item sizes and centring offsets, and
 * setCustomFontSize picks a font code from the Y ratio. All of this is static state, so every
 * reader sees the most recent update. Until a recalculation runs, the sizes stay at their 8-pixel
 * defaults.
 */
using UnityEngine;

using System.Diagnostics;


namespace Paladin
{
	namespace Util
	{
		public class ScreenParameter
		{
			//Scale type
			public const int SCALE_NONE = 0;
			public const int SCALE_HEIGHT= 1;
			public const int SCALE_WIDTH = 2;
			public const int SCALE_BOTH = 3;
			
			private static bool initScreenHeightWidth = false;
			private static float nativeScreenHeight = 640;
			private static float nativeScreenWidth = 960;
			
			//Screen scaling ratio		
			private static float _scaleRelationX = 1.0f;
			private static float _scaleRelationY = 1.0f;
			
			private const int CustomtFont_XXLARGE = 7;
			private const int CustomtFont_XLARGE = 0;
			private const int CustomtFont_LARGE = 1;	
			private const int CustomtFont_MIDDLE = 2;	
			private const int CustomtFont_SAMLL= 3;	
			public static int _CustomtFontSize = CustomtFont_LARGE;

			public static float UI_CELL = 8f * _scaleRelationX;
			
			public static float UI_CELL_W = 8f * _scaleRelationX;
			public static float UI_CELL_H = 8f * _scaleRelationX;
			
			public static float UI_SSITEM_WIDTH     = UI_CELL_W * 4;
			public static float UI_SITEM_WIDTH      = UI_CELL_W * 6;
			public static float UI_MITEM_WIDTH      = UI_CELL_W * 10;
			public static float UI_LITEM_WIDTH      = UI_CELL_W * 12;
			public static float UI_XLITEM_WIDTH     = UI_CELL_W * 16;
				
			public static float UI_SSITEM_HEIGHT    = UI_CELL_H * 4;
			public static float UI_SITEM_HEIGHT     = UI_CELL_H * 6;
			public static float UI_MITEM_HEIGHT     = UI_CELL_H * 10;
			public static float UI_LITEM_HEIGHT     = UI_CELL_H * 12;
			public static float UI_XLITEM_HEIGHT    = UI_CELL_H * 16;
			
						
			public static float _scaleOffsetX = 0;
			public static float _scaleOffsetY = 0;

			public static void reCalcGUIValue(int _Scale)
			{
				// In SCALE_HEIGHT both cell sizes follow the Y ratio and in SCALE_WIDTH both
				// follow X; any other mode uses X for widths and Y for heights.
				UI_CELL = 8f * (_Scale == SCALE_HEIGHT ? _scaleRelationY : _scaleRelationX);
						
				UI_CELL_W = 8f * ((_Scale == SCALE_HEIGHT) ? _scaleRelationY : _scaleRelationX);
				UI_CELL_H = 8f * ((_Scale == SCALE_WIDTH) ? _scaleRelationX : _scaleRelationY);
				
				UI_SSITEM_WIDTH = UI_CELL_W * 4;
				UI_SITEM_WIDTH = UI_CELL_W * 6;
				UI_MITEM_WIDTH = UI_CELL_W * 10;
				UI_LITEM_WIDTH = UI_CELL_W * 12;
				UI_XLITEM_WIDTH = UI_CELL_W * 16;
					
				UI_SSITEM_HEIGHT = UI_CELL_H * 4;
				UI_SITEM_HEIGHT = UI_CELL_H * 6;
				UI_MITEM_HEIGHT = UI_CELL_H * 10;
				UI_LITEM_HEIGHT = UI_CELL_H * 12;
				UI_XLITEM_HEIGHT = UI_CELL_H * 16;
						
				_scaleOffsetX = 0;
				_scaleOffsetY = 0;
				// Centres the design on the axis that is not scaled. For example, 1280x720 in
				// SCALE_HEIGHT gives a ratio of 720/640 = 1.125 and an X offset of (1280 -
				// 960*1.125)/2 = 100. The offset goes negative when the scaled design is larger
				// than the screen.
				if (_Scale == SCALE_HEIGHT)	
				{
						_scaleOffsetX = (Screen.width - nativeScreenWidth*_scaleRelationX)/2;
				}
				else if (_Scale == SCALE_WIDTH)	
				{
						_scaleOffsetY = (Screen.height - nativeScreenHeight*_scaleRelationY)/2;
				}
			}

			public static float[] reCalcCustomiseValue(int _Scale, float[] data_array)
			{
				
				UI_CELL = 8f * (_Scale == SCALE_HEIGHT ? _scaleRelationY : _scaleRelationX);
						
				UI_CELL_W = 8f * ((_Scale == SCALE_HEIGHT) ? _scaleRelationY : _scaleRelationX);
				UI_CELL_H = 8f * ((_Scale == SCALE_WIDTH) ? _scaleRelationX : _scaleRelationY);
				
				
				for (int i = 0; i < data_array.Length ; i ++)
				{
					// Scales the caller's array in place and returns that same array, so {1, 2}
					// with a cell of 9 becomes {9, 18}; item sizes and offsets are not
					// recalculated here.
					data_array[i] = data_array[i] * UI_CELL;
				}
						
				return data_array;
			}
			
			
			public static void resetNativeValue(int x, int y)
			{
				// The first argument becomes the height and the second the width; marking the size
				// as initialised stops updateNativeScreen from restoring 960x640.
				nativeScreenHeight = x;
				nativeScreenWidth = y;
				initScreenHeightWidth = true;
		}	
		
			public static float getNativeScreenWidth()
		{
				updateNativeScreen();
			return nativeScreenWidth;
		}
			
		public static float getNativeScreenHeight()
		{
			return nativeScreenHeight;
		}
			
		public static void updateNativeScreen()	
		{
				// Applies 960x640 only when no native size has been set yet, so after
				// resetNativeValue this call does nothing.
				if (initScreenHeightWidth == false)
				{
					initScreenHeightWidth = true;
					nativeScreenHeight = 640;
					nativeScreenWidth = 960;
					
				    if (UnityEngine.Debug.isDebugBuild)
				   {
						UnityEngine.Debug.Log("nativeScreenHeight=" + nativeScreenHeight + ",nativeScreenWidth="	
						+ nativeScreenWidth);
					}
				}
		}

		public static void updateScale(int _Scale)
		{
				updateNativeScreen();
				
				// An integer screen size divided by the float native size gives a float ratio.
				// SCALE_HEIGHT uses the height ratio for both axes and SCALE_WIDTH uses the width
				// ratio for both; other modes keep the two axes separate.
				_scaleRelationX = (_Scale == SCALE_HEIGHT) ? Screen.height/nativeScreenHeight : Screen.width/nativeScreenWidth;
				_scaleRelationY = (_Scale == SCALE_WIDTH) ? Screen.width/nativeScreenWidth : Screen.height/nativeScreenHeight;
				
				
				reCalcGUIValue(_Scale);
				setCustomFontSize();	
		}
		
		
		public static void updateScaleX(int _Scale)
		{
				// Only the X ratio is refreshed and updateNativeScreen is not called, so
				// reCalcGUIValue combines it with whatever Y ratio was stored earlier.
				_scaleRelationX = (_Scale == SCALE_HEIGHT) ? Screen.height/nativeScreenHeight : Screen.width/nativeScreenWidth;
				
				reCalcGUIValue(_Scale);
				setCustomFontSize();
				
				 if (UnityEngine.Debug.isDebugBuild)
				    {
							UnityEngine.Debug.Log("updateScaleX-> _scaleRelationX=" + _scaleRelationX + ",_scaleRelationY="	
							+ _scaleRelationY);
					}
		}

		public static void updateScaleY(int _Scale)
		{
				_scaleRelationY = (_Scale == SCALE_WIDTH) ? Screen.width/nativeScreenWidth : Screen.height/nativeScreenHeight;
				
				reCalcGUIValue(_Scale);
				setCustomFontSize();
				
				 if (UnityEngine.Debug.isDebugBuild)
				    {
							UnityEngine.Debug.Log("updateScaleY-> _scaleRelationX=" + _scaleRelationX + ",_scaleRelationY="	
							+ _scaleRelationY);
					}
		}
			
		public static float getCurrentScaleX()
		{
			return _scaleRelationX;
		}
			
			
		public static float getCurrentScaleY()
		{
			return _scaleRelationY;
		}
	
			public static float getCurrentOffsetX()
		{
			return _scaleOffsetX;
		}
	
			public static float getCurrentOffsetY()
		{
			return _scaleOffsetY;
		}	
			
		public static float getRealScaleX()
		{
			// Raw per-axis ratios, which ignore the scale mode and the stored ratios.
			return Screen.width / nativeScreenWidth;
		}
			
		public static float getRealScaleY()
		{
			return Screen.height / nativeScreenHeight;
		}
			
		public static void setCustomFontSize()
		{
				// The result is a code, not a size. A Y ratio of 1.6 gives CustomtFont_XLARGE (0)
				// and 1.0 gives CustomtFont_LARGE (1). A ratio of 0.5 falls to CustomtFont_SAMLL
				// (3) because the last two tests are strict.
				if (_scaleRelationY >= 1.8)
				{
					_CustomtFontSize = CustomtFont_XXLARGE;
				}
				else if (_scaleRelationY >= 1.5)
				{
					_CustomtFontSize = CustomtFont_XLARGE;
				}
				else if (_scaleRelationY > 0.8)
				{
					_CustomtFontSize = CustomtFont_LARGE;
				}
				else if (_scaleRelationY > 0.5)
				{
					_CustomtFontSize = CustomtFont_MIDDLE;
				}
				else
				{
					_CustomtFontSize = CustomtFont_SAMLL;
				}
		}
		
		public static int getCustomFontSize()
		{
			return _CustomtFontSize;
		}
		
		} //class ScreenParameter
	}
} //namespace Paladin
