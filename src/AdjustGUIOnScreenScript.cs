// Description: Auto Adjust GUI Texture Size and Position by Screen Size

using Paladin.Util;
using UnityEngine;

/// <summary>
/// Rescales and repositions a GUITexture or GUIText for the current screen. Awake captures the
/// design-time rectangle or offset as a center, a size and a pivot. CalcAdjustGUI maps these
/// through ScreenParameter's scale and offset using the first mode that applies. ScaleGUI then
/// applies localScale inside the resulting rectangle. Because the captured tex* fields stay the
/// reference, setScale sizes from them instead of compounding earlier results.
/// </summary>
public class AdjustGUIOnScreenScript : MonoBehaviour
{
	// Adjust Target
	public enum AdjustMode{pixel, position};
	
	/// <summary>
	/// Used only on the fallback guiTexture path. Left, Right, Center_Left and Center_Right leave
	/// pixelInset and cropValue as they were.
	/// </summary>
	public enum CropMode {None, Up, Down, Left, Right, Center, Center_Up, Center_Down, Center_Left, Center_Right};
	
	/// <summary>
	/// Anchor for the useScreenPosition and useBaseScale paths, where center and pivot keep the
	/// plain scaled position.
	/// </summary>
	public enum Screen_Alignment{center, left, 
    right, 
    up, 
    down, 
    left_up, 
    left_down, 
    right_up, 
    right_down,
    pivot
  };
  
  /// <summary>
  /// Edge or point that ScaleGUI keeps fixed while it grows or shrinks the rectangle by localScale.
  /// </summary>
  public enum Scale_Alignment{center, left, 
    right, 
    up, 
    down, 
    left_up, 
    left_down, 
    right_up, 
    right_down,
    pivot
  };
  
  public enum AdjustComponent{guiTexture, guiText};
	
	/// <summary>
	/// Private and set by none of this code, so it holds pixel, the enum's first value, and Awake's
	/// capture branch runs.
	/// </summary>
	private AdjustMode adjustMode;
	public AdjustComponent adjustType;
	
	
	// Scale
	public enum ScaleType{ScaleNone, RefHeight, RefWidth, RefBoth}
	/// <summary>
	/// RefHeight and RefWidth switch ScreenParameter to that reference and copy its scale into
	/// texScale. ScaleNone and RefBoth do neither, so positioning reads whatever scale
	/// ScreenParameter already holds and texScale stays 0.
	/// </summary>
	public ScaleType scaleMode = ScaleType.RefHeight;
	public Scale_Alignment scaleAligmentType;
	/// <summary>
	/// Extra multiplier on top of the screen scale. Awake applies it only when it differs from 1,
	/// and setScale can change it later.
	/// </summary>
	public float localScale = 1.0f;
  
  	public CropMode cropMode;
  	/// <summary>
  	/// Takes precedence over every other guiTexture mode and makes ScaleGUI a no-op.
  	/// </summary>
  	public bool fullScreen = false;
    public bool useScreenPosition = false;
	public bool useBaseScale = false;
	
	public Screen_Alignment screenAligment = Screen_Alignment.center;
	
	// 计算widht height 的基准点
	public bool usePivot = false;
	/// <summary>
	/// With usePivot, this is the offset from the inset's lower-left corner to the pivot.
	/// CalcAdjustGUI overwrites it with the screen-scaled value, and ScaleGUI's pivot case replaces
	/// it again with the localScale-scaled value.
	/// </summary>
	public Vector2 aligmentPivot = new Vector2(0, 0);
	
	[HideInInspector]
	public  float texCenterX;
	[HideInInspector]
	public  float texCenterY; 
	[HideInInspector]
  public float texWidth; 
  [HideInInspector]
  public float texHeight; 
  [HideInInspector]
  public Vector2 texAligmentPivot = new Vector2(0, 0);
  [HideInInspector]
  public float texScale  = 0.0f;

  /// <summary>
  /// Scaled texture height minus screen height, halved for Center, as set by the last crop
  /// computation. It stays 0 until a cropping mode sets it and is negative when the texture is
  /// shorter than the screen.
  /// </summary>
  private float cropValue = 0.0f;

	
	public void Awake()
	{
		if (adjustMode == AdjustMode.pixel)
		{
			switch (adjustType) 
			{
				case AdjustComponent.guiTexture:
					if (guiTexture.texture)
						guiTexture.texture.wrapMode = TextureWrapMode.Repeat;

					// For example, an inset of (100, 40, 200, 80) gives center (200, 80). With a
					// pivot of (20, 10) it gives the point (120, 50) instead.
					if(usePivot)
					{
						texAligmentPivot = aligmentPivot;
						texCenterX = guiTexture.pixelInset.x + texAligmentPivot.x;
						texCenterY = guiTexture.pixelInset.y + texAligmentPivot.y;
					}
					else
					{
						texCenterX = guiTexture.pixelInset.x + guiTexture.pixelInset.width / 2;
						texCenterY = guiTexture.pixelInset.y + guiTexture.pixelInset.height / 2;
					}

					texWidth = guiTexture.pixelInset.width; 
					texHeight = guiTexture.pixelInset.height; 
				
					// A zero size only logs, and only in debug builds; processing continues and
					// the scaled rectangle is empty.
					if (texHeight == 0 || texWidth == 0)
						if (Debug.isDebugBuild)
								Debug.Log("<<" + name + ">> Warning: texture width and height should be greater than 0");
				
					break;
				
				case AdjustComponent.guiText:
					texCenterX = guiText.pixelOffset.x;
					texCenterY = guiText.pixelOffset.y;
					break;			
			}
		}
		// Capture must come before the calculation, because every position below is built from the
		// tex* fields. The localScale pass runs last, inside the rectangle CalcAdjustGUI produced.
		CalcAdjustGUI();
		if (localScale != 1.0f) ScaleGUI();
	}
	
	public void Start()
	{	
	}
	
	
	public void CalcAdjustGUI()
	{
		switch(scaleMode)
		{
			case ScaleType.ScaleNone: 
				break;
				
			case ScaleType.RefHeight:
				ScreenParameter.updateScale(ScreenParameter.SCALE_HEIGHT);
				texScale = ScreenParameter.getCurrentScaleY();
				break;
			
			case ScaleType.RefWidth:
				ScreenParameter.updateScale(ScreenParameter.SCALE_WIDTH);
				texScale = ScreenParameter.getCurrentScaleX();
				break;
				
			case ScaleType.RefBoth:
				break;
		}
		
		switch (adjustType) 
		{
			case AdjustComponent.guiTexture:
				
				// The modes are checked in order fullScreen, usePivot, useScreenPosition,
				// useBaseScale, then crop, and only the first true flag is used.
				if(fullScreen)
				{
					guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				}
				else if(usePivot)
				{
					// Overwrites the field with its scaled value, so each further call scales it
					// again. With offset 0, scale 2, center (120, 50) and pivot (20, 10), the
					// pivot becomes (40, 20) and the inset becomes (200, 80, 400, 160).
					aligmentPivot.x = aligmentPivot.x * ScreenParameter.getCurrentScaleX();
					aligmentPivot.y = aligmentPivot.y * ScreenParameter.getCurrentScaleY();
					guiTexture.pixelInset = new Rect(ScreenParameter.getCurrentOffsetX() + texCenterX * ScreenParameter.getCurrentScaleX() - aligmentPivot.x, 
					                         ScreenParameter.getCurrentOffsetY() + texCenterY * ScreenParameter.getCurrentScaleY() - aligmentPivot.y, 
					                         texWidth * ScreenParameter.getCurrentScaleX(), 
					                         texHeight * ScreenParameter.getCurrentScaleY());
				}
        		else if (useScreenPosition)
				{
					Vector2 screenPosition = CaleScreenPosition();
	
					guiTexture.pixelInset = new Rect(screenPosition.x, 
					                         screenPosition.y, 
					                         texWidth * ScreenParameter.getCurrentScaleX(), 
					                         texHeight * ScreenParameter.getCurrentScaleY());	
				}
				else if (useBaseScale)
				{
					Vector2 screenPosition = CaleBaseScalePosition(AdjustComponent.guiTexture);

					guiTexture.pixelInset = new Rect(screenPosition.x, 
					                         screenPosition.y, 
					                         texWidth * ScreenParameter.getCurrentScaleX(), 
					                         texHeight * ScreenParameter.getCurrentScaleY());	
				}
				else
				{
					CaleCropModePosition();		
				}
				break;
			
			case AdjustComponent.guiText:
				if (useScreenPosition)
				{
					// For text, useScreenPosition multiplies the offset by the real scale with no
					// screen offset and no screenAligment handling.
					guiText.pixelOffset = new Vector2(texCenterX * ScreenParameter.getRealScaleX(),
					                      texCenterY * ScreenParameter.getRealScaleY());
				}
				else if (useBaseScale)
				{
					guiText.pixelOffset = CaleBaseScalePosition(AdjustComponent.guiText);
				}
				else
				{

					guiText.pixelOffset = new Vector2(ScreenParameter.getCurrentOffsetX() + texCenterX * ScreenParameter.getCurrentScaleX(),
					                      ScreenParameter.getCurrentOffsetY() + texCenterY * ScreenParameter.getCurrentScaleY());
				}
				// Only this font has its size multiplied by the X scale. A fontSize of 0 stays 0,
				// and each call to CalcAdjustGUI multiplies the size again.
				if (guiText.font.name == "SeoulNamsan")
				{
					guiText.fontSize = (int) (guiText.fontSize * ScreenParameter.getCurrentScaleX());	
				}
				
				
				break;	
		}
	}
	
	private Vector2 CaleScreenPosition()
	{
		Vector2 aligmentVect = new Vector2();
		
		// The default places the scaled rectangle centred on the scaled center plus the screen
		// offset, and returns its lower-left corner.
		aligmentVect.x = ScreenParameter.getCurrentOffsetX() + texCenterX * ScreenParameter.getCurrentScaleX() - texWidth * ScreenParameter.getCurrentScaleX() / 2;
		aligmentVect.y = ScreenParameter.getCurrentOffsetY() + texCenterY * ScreenParameter.getCurrentScaleY() - texHeight * ScreenParameter.getCurrentScaleY() / 2;
			
		switch (screenAligment) 
		{	
			case Screen_Alignment.center:
				break;
			
			case Screen_Alignment.left:
				// Keeps the left margin at real scale, then shifts by half the width difference so
				// the current-scale rectangle is centred where a real-scale one would be. For
				// center 100, width 80, real scale 1.5 and current scale 1, the result is 60*1.5 +
				// 20 = 110, which spans 110 to 190 around 150.
				aligmentVect.x = (texCenterX - texWidth / 2) * ScreenParameter.getRealScaleX() + texWidth * (ScreenParameter.getRealScaleX() - ScreenParameter.getCurrentScaleX()) / 2;
				break;
			
			case Screen_Alignment.right: 
				// Keeps the margin to the native right edge at real scale, measured from
				// Screen.width, with the same half-difference centring as left.
				aligmentVect.x = Screen.width - (ScreenParameter.getNativeScreenWidth() - (texCenterX + texWidth / 2)) * ScreenParameter.getRealScaleX() - texWidth * ScreenParameter.getRealScaleX() + texWidth * (ScreenParameter.getRealScaleX() - ScreenParameter.getCurrentScaleX()) / 2;
				break;
			
			case Screen_Alignment.up: 
				aligmentVect.y = Screen.height - (ScreenParameter.getNativeScreenHeight() - (texCenterY + texHeight / 2)) * ScreenParameter.getRealScaleY() - texHeight * ScreenParameter.getRealScaleY() + texHeight * (ScreenParameter.getRealScaleY() - ScreenParameter.getCurrentScaleY()) / 2;
				break;
			
			case Screen_Alignment.down: 
				aligmentVect.y = (texCenterY - texHeight / 2) * ScreenParameter.getRealScaleY() + texHeight * (ScreenParameter.getRealScaleY() - ScreenParameter.getCurrentScaleY()) / 2;
				break;
			
			case Screen_Alignment.left_up:
				// The corner cases pin the horizontal edge exactly, without the half-difference
				// term that the vertical part still adds.
				aligmentVect.x = (texCenterX - texWidth / 2) * ScreenParameter.getRealScaleX();
				aligmentVect.y = Screen.height - (ScreenParameter.getNativeScreenHeight() - (texCenterY + texHeight / 2)) * ScreenParameter.getRealScaleY() - texHeight * ScreenParameter.getRealScaleY() + texHeight * (ScreenParameter.getRealScaleY() - ScreenParameter.getCurrentScaleY()) / 2;
				break;
			
			case Screen_Alignment.left_down: 
				aligmentVect.x = (texCenterX - texWidth / 2) * ScreenParameter.getRealScaleX();
				aligmentVect.y = (texCenterY - texHeight / 2) * ScreenParameter.getRealScaleY() + texHeight * (ScreenParameter.getRealScaleY() - ScreenParameter.getCurrentScaleY()) / 2;
				break;
			
			case Screen_Alignment.right_up: 
				// Subtracts the current-scale width, so the rectangle's right edge sits exactly at
				// the scaled right margin.
				aligmentVect.x = Screen.width - (ScreenParameter.getNativeScreenWidth() - (texCenterX + texWidth / 2)) * ScreenParameter.getRealScaleX() - texWidth * ScreenParameter.getCurrentScaleX();
				aligmentVect.y = Screen.height - (ScreenParameter.getNativeScreenHeight() - (texCenterY + texHeight / 2)) * ScreenParameter.getRealScaleY() - texHeight * ScreenParameter.getRealScaleY() + texHeight * (ScreenParameter.getRealScaleY() - ScreenParameter.getCurrentScaleY()) / 2;
				break;
			
			case Screen_Alignment.right_down: 
				aligmentVect.x = Screen.width - (ScreenParameter.getNativeScreenWidth() - (texCenterX + texWidth / 2)) * ScreenParameter.getRealScaleX() - texWidth * ScreenParameter.getCurrentScaleX();
				aligmentVect.y = (texCenterY - texHeight / 2) * ScreenParameter.getRealScaleY() + texHeight * (ScreenParameter.getRealScaleY() - ScreenParameter.getCurrentScaleY()) / 2;
				break;
			case Screen_Alignment.pivot:
			    break;
		}
		
		return aligmentVect;
	}

	private Vector2 CaleBaseScalePosition(AdjustComponent adjust)
	{
        Vector2 aligmentVect = new Vector2();		
		
		// Uses no screen offset. A texture gets the lower-left corner of its scaled rectangle,
		// while text gets the scaled point itself.
		if (adjust == AdjustComponent.guiTexture)
		{
			aligmentVect.x = texCenterX * ScreenParameter.getCurrentScaleX() - texWidth * ScreenParameter.getCurrentScaleX() / 2;
		    aligmentVect.y = texCenterY * ScreenParameter.getCurrentScaleY() - texHeight * ScreenParameter.getCurrentScaleY() / 2;
		}
		else
		{
			aligmentVect.x = texCenterX * ScreenParameter.getCurrentScaleX();
		    aligmentVect.y = texCenterY * ScreenParameter.getCurrentScaleY();
		}
		
		switch (screenAligment) 
		{	
			case Screen_Alignment.center:
				break;
			
			case Screen_Alignment.left:
				break;
			
			case Screen_Alignment.right:
				// Only right alignment changes the result, keeping the distance to the right edge
				// of the scaled native width. With native width 800, scale 1.2 and x 900, the
				// distance is 60, so on a 1024-wide screen x becomes 964.
				float distance_with_right = ScreenParameter.getNativeScreenWidth() * ScreenParameter.getCurrentScaleX() - aligmentVect.x;
				aligmentVect.x = Screen.width - distance_with_right;
				break;
			
			case Screen_Alignment.up: 
				break;
			
			case Screen_Alignment.down: 
				break;
			
			case Screen_Alignment.left_up:
				break;
			
			case Screen_Alignment.left_down: 
				break;
			
			case Screen_Alignment.right_up: 
				break;
			
			case Screen_Alignment.right_down: 
				break;
			case Screen_Alignment.pivot:
			    break;
		}
		
		return aligmentVect;
	}
      
	
	private void CaleCropModePosition()
	{		
		// Each cropping mode sizes the texture at current scale and records in cropValue how far
		// it overflows the screen height.
		switch (cropMode) 
		{
			case CropMode.None:
			
				guiTexture.pixelInset = new Rect(ScreenParameter.getCurrentOffsetX() + texCenterX * ScreenParameter.getCurrentScaleX() - texWidth * ScreenParameter.getCurrentScaleX() / 2,
		                                 ScreenParameter.getCurrentOffsetY() + texCenterY * ScreenParameter.getCurrentScaleY() - texHeight * ScreenParameter.getCurrentScaleY() / 2,
		                                 texWidth * ScreenParameter.getCurrentScaleX(),
		                                 texHeight * ScreenParameter.getCurrentScaleY());
				break;
			
			case CropMode.Up:
			
				// Pins the origin at (0, 0) with no horizontal centring, so any excess height
				// extends upward.
				guiTexture.pixelInset = new Rect(0, 0, texWidth * ScreenParameter.getCurrentScaleX(), texHeight * ScreenParameter.getCurrentScaleY());
				
				cropValue = texHeight * ScreenParameter.getCurrentScaleY() - Screen.height;
				break; 
			
			case CropMode.Down:
				
				// Places the top edge at Screen.height, so any excess height extends below the
				// origin.
				guiTexture.pixelInset = new Rect(ScreenParameter.getCurrentOffsetX() + texCenterX * ScreenParameter.getCurrentScaleX() - texWidth * ScreenParameter.getCurrentScaleX() / 2,
		                                 Screen.height - texHeight * ScreenParameter.getCurrentScaleY(),
		                                 texWidth * ScreenParameter.getCurrentScaleX(),
		                                 texHeight * ScreenParameter.getCurrentScaleY());
				
				cropValue = texHeight * ScreenParameter.getCurrentScaleY() - Screen.height;
				break; 
			
			case CropMode.Left:

				break;
			
			case CropMode.Right:

				break;
			
			case CropMode.Center:
		
				// Splits the overflow evenly. A scaled height of 1200 on an 800-high screen gives
				// y = -200 and cropValue 200.
				guiTexture.pixelInset = new Rect((Screen.width - texWidth * ScreenParameter.getCurrentScaleX()) / 2, 
		                                 -(texHeight * ScreenParameter.getCurrentScaleY() - Screen.height) / 2,
		                                 texWidth * ScreenParameter.getCurrentScaleX(),
		                                 texHeight * ScreenParameter.getCurrentScaleY());
				
				cropValue = (texHeight * ScreenParameter.getCurrentScaleY() - Screen.height) / 2;
				break;
			
			case CropMode.Center_Up:
			
				guiTexture.pixelInset = new Rect((Screen.width - texWidth * ScreenParameter.getCurrentScaleX()) / 2,
		                                 0,
		                                 texWidth * ScreenParameter.getCurrentScaleX(),
		                                 texHeight * ScreenParameter.getCurrentScaleY());
				
				cropValue = texHeight * ScreenParameter.getCurrentScaleY() - Screen.height;
				break;
			
			case CropMode.Center_Down:
			
				guiTexture.pixelInset = new Rect((Screen.width - texWidth * ScreenParameter.getCurrentScaleX()) / 2,
		                                 Screen.height - texHeight * ScreenParameter.getCurrentScaleY(),
		                                 texWidth * ScreenParameter.getCurrentScaleX(),
		                                 texHeight * ScreenParameter.getCurrentScaleY());
				
	
				cropValue = texHeight * ScreenParameter.getCurrentScaleY() - Screen.height;
				break;
			
			case CropMode.Center_Left:
			
				break;
			
			case CropMode.Center_Right:
			
				break;
		}
	}
	
	private void ScaleGUI()
	{
		ScaleGUI(scaleAligmentType);
	}
	
	private void ScaleGUI(Scale_Alignment alignment)
	{
		if (adjustType == AdjustComponent.guiTexture && fullScreen == false)
		{
			
		  // The size always comes from the captured dimensions, so repeated calls give an absolute
		  // size. The position shifts relative to the current inset, keeping the chosen anchor in
		  // place.
		  float scale_width = texWidth * ScreenParameter.getCurrentScaleX() * localScale;
		  float scale_height = texHeight * ScreenParameter.getCurrentScaleY() * localScale;
 		
		   float x = 0;
		   float y = 0;
		  	
 		  // Stored so that setScale(float) reuses the last alignment.
 		  scaleAligmentType = alignment;
 		
		  switch (scaleAligmentType) 
	 		{
				case Scale_Alignment.center:
					// For example, an inset 200 wide scaled to 100 moves right by 50, and scaling
					// back to 200 moves it by -50.
					x = (guiTexture.pixelInset.width - scale_width) / 2;
					y = (guiTexture.pixelInset.height - scale_height) / 2;
					break;
					
				case Scale_Alignment.left:
					y = (guiTexture.pixelInset.height - scale_height) / 2;
					break;
					
				case Scale_Alignment.right:
					x = guiTexture.pixelInset.width - scale_width;
					y = (guiTexture.pixelInset.height - scale_height) / 2;
					break;
					
				case Scale_Alignment.up:
					x = (guiTexture.pixelInset.width - scale_width) / 2;
					y = guiTexture.pixelInset.height - scale_height;
					break;
					
				case Scale_Alignment.down: 
					x = (guiTexture.pixelInset.width - scale_width) / 2;
					break;
					
				case Scale_Alignment.left_up:
					y = guiTexture.pixelInset.height - scale_height;
					break;
				
				case Scale_Alignment.left_down: 
		        	break;
		      	
				case Scale_Alignment.right_up:
					x = guiTexture.pixelInset.width - scale_width;
					y = guiTexture.pixelInset.height - scale_height;
					break;
					
				case Scale_Alignment.right_down:
					x = guiTexture.pixelInset.width - scale_width;
					break;
				case Scale_Alignment.pivot:
				    // Shifts by the old pivot offset minus the new one so the pivot point stays
				    // put, then saves the new offset for the next call.
				    x = aligmentPivot.x -  texAligmentPivot.x * texScale * localScale;
				    y = aligmentPivot.y -  texAligmentPivot.y * texScale * localScale;
			        aligmentPivot = texAligmentPivot * texScale * localScale;
				    break;
	 		}
			
			guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x + x, 
			                			guiTexture.pixelInset.y + y , 
			                			scale_width, 
			                			scale_height);
		}
	}
	
	public void setScale(float scale)
	{
		setScale(scale, scaleAligmentType);
	}
	
	public void setScale(float scale, Scale_Alignment alignment)
	{
		// An unchanged scale is skipped. For guiText or fullScreen the value is stored but
		// ScaleGUI changes nothing.
		if (localScale == scale) return;

		localScale = scale;
		ScaleGUI(alignment);
	}
	
	public float getCropValue()
	{
		// Reflects only the last CaleCropModePosition run, which happens only on the fallback
		// guiTexture path.
		return cropValue;
	}

}
