/*
 * Static helpers for a Unity GUI: polling touch, mouse, keyboard and joystick input, hit-testing
 * GUITexture buttons, snapping and tinting transforms, frame-based coroutines, an in-place
 * shuffle, debug logging and text wrapping. The input checks read per-frame Input state, so each
 * answers only for the frame in which it is called. Checks that read Event.current must run inside
 * OnGUI. The button checks report through KeyEvent's shared flags and keep focus and click state
 * on the CustomButton, so colours change only on transitions.
 */
using UnityEngine;
using System.Collections;
using Paladin;
using System.Diagnostics;

namespace Paladin{
	namespace Util
	{
		public class Utility
		{
			/// <summary>
			/// Written on every frame by GUIFade while it runs, and left at the fade's end value
			/// afterwards.
			/// </summary>
			public static float guiAlpha;	
			public Utility()
			{
			}
			//====================================
			public static bool checkDevice(string name, string model)
			{
				// Both substrings must occur in the model string; string.Contains matches
				// case-sensitively.
				return (SystemInfo.deviceModel.Contains(name) 
					 && SystemInfo.deviceModel.Contains(model));
			}
			
			//single click
			public static bool hasAnyKeyDown()
			{
				// Only the first touch is checked, and it counts on the frame it ends or is
				// cancelled; mouse button 0 and Fire1 count on the frame they are released.
				bool isDown = Input.touchCount > 0
					&& ((Input.GetTouch(0).phase == TouchPhase.Ended)
					|| (Input.GetTouch(0).phase == TouchPhase.Canceled)) ;
				isDown |= Input.GetMouseButtonUp(0) || Input.GetButtonUp("Fire1");
		
				return isDown;
			}
			
			//have any touch or button
			public static bool hasAnyKey()
			{
				return (Input.touchCount > 0) || Input.anyKey;
			}
		
			
			public static bool onRectFocused_check(Rect rect)
			{
				// The touch position is in pixels with a bottom-left origin, so the rect must be
				// given in screen space rather than GUI space; mouse input never counts here.
				if (Input.touchCount>0)
				{
					if (rect.Contains(Input.GetTouch(0).position))
					{
						return true;
					}
				}
				return false;
			}
			
			public static bool onRectClicked_check(Rect rect)
			{
		    	return onRectFocused_check(rect) && hasAnyKeyDown();
			}
			
		
			
			public static bool onGUIRectFocused_check(Rect rect)
			{
				// GUI-space check that uses the event's mouse position while the left button is
				// held.
				return (Input.GetMouseButton(0) && rect.Contains(Event.current.mousePosition));
			}
			
			public static bool onGUIRectClicked_check(Rect rect)
			{
		    	return rect.Contains(Event.current.mousePosition) && hasAnyKeyDown();
			}
			
			
			public static bool onButtonFocused_check(Paladin.GUI.CustomButton guiButton, Color Color_Normal, Color Color_Focus)
			{
				// A missing, inactive or disabled button never reports focus, and its colour is
				// left alone.
				if (guiButton == null || guiButton.guiTexture == null || guiButton.guiTexture.gameObject.active == false || (guiButton.guiTexture.enabled == false))
				{
					return false;
				}
				
				if (Input.touchCount>0)
				{
					Rect rect = guiButton.guiTexture.GetScreenRect();
					if (rect.Contains(Input.GetTouch(0).position))
					{
					    // itemFocused remembers the last state, so the colour is written only when
					    // focus changes rather than on every frame.
					    if (guiButton.itemFocused == false)
						{
							guiButton.itemFocused = true;
							guiButton.guiTexture.color = Color_Focus;
						}
					  return true;
					}
				}
				// Reached when there is no touch or the touch lies outside the rect; this restores
				// the normal colour once.
				if (guiButton.itemFocused == true)
				{
					guiButton.itemFocused = false;
	    			guiButton.guiTexture.color = Color_Normal;
				}
				return false;
			}

			public static bool onButtonClicked_check(Paladin.GUI.CustomButton guiButton, Color Color_Focus, Color Color_Click)
			{
		    	return onButtonClicked_check(guiButton, false, Color_Focus, Color_Click);
			}
			
			public static bool onButtonClicked_check(Paladin.GUI.CustomButton guiButton, bool isDown, Color Color_Focus, Color Color_Click)
			{
				if (guiButton == null || guiButton.guiTexture == null || guiButton.guiTexture.gameObject.active == false || (guiButton.guiTexture.enabled == false))
				{
					return false;
				}
				
				// The GUITexture overload does the hit test and phase check and sets the KeyEvent
				// flags; this overload only adds the colour changes.
				bool isClicked = onButtonClicked_check(guiButton.guiTexture, isDown);
				
				if (isClicked)
				{
		 		   if (guiButton.itemClicked == false)
				   {
			       		guiButton.itemClicked = true;
					    guiButton.guiTexture.color = Color_Click;
				   }
					return true;
				}
				else if (guiButton.itemClicked)
				{
					// On the first frame after a click, the colour goes back to the focus colour.
					guiButton.itemClicked = false;
					guiButton.guiTexture.color = Color_Focus;
				}
				
		    	return false;
			}
			
			public static bool onButtonClicked_check(GUITexture guiButton)
			{
		    	return onButtonClicked_check(guiButton, false);
			}
			
			
			public static bool onButtonClicked_check(GUITexture guiButton, bool isDown)
			{
				if (guiButton == null || guiButton.gameObject.active == false || (guiButton.enabled == false))
				{
					return false;
				}
				bool result = false;
				if (Input.touchCount>0)
				{
			        if (guiButton.HitTest(Input.GetTouch(0).position))
					{
						if (UnityEngine.Debug.isDebugBuild)
	   					{
							UnityEngine.Debug.Log(guiButton.name + "->onButtonClicked_check = " + Input.GetTouch(0).phase);
						}
						
						// With isDown the press frame (Began) counts; otherwise the release frame
						// (Ended or Canceled) counts. A touch that rests or moves on the button
						// only raises the on-button flag.
						if (((isDown == true)&&(Input.GetTouch(0).phase == TouchPhase.Began))
							|| ((isDown == false) && ((Input.GetTouch(0).phase == TouchPhase.Ended)
							|| (Input.GetTouch(0).phase == TouchPhase.Canceled))))			
				    	{
							result = true;
							KeyEvent.setButtonClicked(true);
						}
						else
						{
							KeyEvent.setOnButtonFlag(true);
						}
					}
				}
			
				if (result)
				{
					if (UnityEngine.Debug.isDebugBuild)
	   				{
				        UnityEngine.Debug.Log(Time.frameCount + "->" + guiButton.name + "->onButtonClicked_check check_result=" + result);
					}
				}
				return result;
				
			}
			
			public static bool onExit_check()
			{				
				 if (UnityEngine.Debug.isDebugBuild)
				    {
					        if (Input.GetKeyUp(KeyCode.Escape))
							{
								UnityEngine.Debug.Log("onExit_check Input.GetKeyUp = KeyCode.Escape");
							}
							else if (Input.GetKeyUp(KeyCode.Menu))	
							{
								UnityEngine.Debug.Log("onExit_check Input.GetKeyUp = KeyCode.Menu");
							}
					}
					
		    	return (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Menu));
			}
			
			public static bool onBack_check()
			{
				 if (UnityEngine.Debug.isDebugBuild)
				    {
					        if (Input.GetKeyUp(KeyCode.Escape))
							{
								UnityEngine.Debug.Log("onBack_check() = KeyCode.Escape");
							}
							if (Input.GetKeyUp ("joystick button 3"))
							{
								UnityEngine.Debug.Log("onBack_check() = joystick button 3");
							} 
					}
		    	// Joystick button 3 also triggers onOBtn_check, so both checks can be true in the
		    	// same frame.
		    	return (Input.GetKeyUp(KeyCode.Escape) || (Input.GetKeyUp ("joystick button 3"))) ;
			}
			
			public static bool onHome_check()
			{
				 if (UnityEngine.Debug.isDebugBuild)
				    {
					        if (Input.GetKeyUp(KeyCode.Home))
							{
								UnityEngine.Debug.Log("onBack_check() = KeyCode.Home");
							}
					}
		    	return (Input.GetKeyUp(KeyCode.Home));
			}
			
			public static bool onXBtn_check()
			{
		    	return (Input.GetKeyUp ("joystick button 0")) || (Input.GetKeyUp (KeyCode.X));
			}
		
			public static bool onOBtn_check()
			{
		    	return (Input.GetKeyUp ("joystick button 3")) || (Input.GetKeyUp (KeyCode.C));
			}
			
			public static bool onUpArrow_check()
			{
		    	return (Input.GetKeyUp (KeyCode.UpArrow));
			}
			
			public static bool onDownArrow_check()
			{
		    	return (Input.GetKeyUp (KeyCode.DownArrow));
			}
			
			public static bool onLeftArrow_check()
			{
		    	return (Input.GetKeyUp (KeyCode.LeftArrow));
			}
			
			public static bool onRightArrow_check()
			{
		    	return (Input.GetKeyUp (KeyCode.RightArrow));
			}
			
			public static void set2Grid(Transform obj, int block_w, int block_h, int block_x_offset, int block_z_offset)
			{
				if (obj.collider)
				{
					// Does nothing without a collider and keeps Y. Take block_w 4, size.x 3, min.x
					// 5.2 and no offset: padding is (4 - 3)/2 = 0.5 and Round(1.3)*4 = 4, so x = 4
					// + 1.5 + 0.5 = 6, which centres the collider in cell 4..8. Mathf.Round sends
					// .5 to the even number.
					float paddingx = (block_w - obj.collider.bounds.size.x%block_w)/2;
					float x = Mathf.Round(obj.collider.bounds.min.x/block_w) * block_w
						+ obj.collider.bounds.extents.x + block_x_offset + paddingx;
					
					float paddingz = (block_h - obj.collider.bounds.size.z%block_h)/2;
					float z = Mathf.Round(obj.collider.bounds.min.z/block_h) * block_h
						+ obj.collider.bounds.extents.z + block_z_offset + paddingz;
					
					obj.position = new Vector3(x, obj.position.y, z);
				}
			}
			
			public static void drawVector3(Transform obj)
			{
				if (obj)
				{
			    	// The lines follow the world axes rather than the object's rotation, are 10
			    	// units long and last one frame.
			    	Vector3 directionR = new Vector3(10.0f, 0.0f, 0.0f);
			    	Vector3 directionF = new Vector3(0.0f, 0.0f, 10.0f);
			    	Vector3 directionU = new Vector3(0.0f, 10.0f, 0.0f);
	   
			    	UnityEngine.Debug.DrawLine(obj.position, obj.position+directionR, Color.red);
			    	UnityEngine.Debug.DrawLine(obj.position, obj.position+directionF, Color.blue);
			    	UnityEngine.Debug.DrawLine(obj.position, obj.position+directionU, Color.yellow);
				}
			}
			
			public static void setRenderersColorRecursive(Transform root, Color color)
			{
				if (root.renderer)
				{
					// Reading renderer.material gives each renderer its own material instance, so
					// shared materials are not changed.
					root.renderer.material.color = color;
				}
				foreach (Transform child in root) 
				{
					setRenderersColorRecursive(child, color);
				}	
			}
			
			public static Color getRenderersColorRecursive(Transform root)
			{
			    Color color = Color.clear;
				if (root.renderer)
				{
					color = root.renderer.material.GetColor("_Color");
				}
				// The root's own colour comes first, then the first child that has one.
				foreach (Transform child in root) 
				{
					// Depth-first: once a colour is found, later children are skipped. A renderer
					// whose colour is exactly Color.clear counts as having none, and Color.clear
					// is returned when nothing is found.
					if (color == Color.clear) color = getRenderersColorRecursive(child);
				}	
				return color;
			}
			
			public static void setRenderersAlphaRecursive(Transform root, float alpha, bool transparent)
			{
				if (root.renderer)
				{
					// The shader is replaced on every renderer in the tree. _Color is read after
					// the swap, and only its alpha is changed.
					root.renderer.material.shader = Shader.Find(transparent?"Transparent/Diffuse":"Diffuse");
	
					Color color = root.renderer.material.GetColor("_Color");
					color.a = alpha;
					root.renderer.material.color = color;
				}
				foreach (Transform child in root) 
				{
					setRenderersAlphaRecursive(child, alpha, transparent);
				}	
			}
			//==============================
			public static Vector2 doDragtoScroll(Rect rect, float viewLength, float totalLength)
			{
				Vector2 offset = Vector2.zero;
				// Only a moving first touch produces a delta, and only while the GUI event's mouse
				// position lies inside the rect.
				if (rect.Contains(Event.current.mousePosition))
				{
					if (Input.touchCount>0)
					{
						if (Input.GetTouch(0).phase == TouchPhase.Moved)
						{
							offset = Input.GetTouch(0).deltaPosition;
						}
					}
					
					if (offset != Vector2.zero )
					{
						// For example, a 30-pixel drag with viewLength 300 and totalLength 900
						// moves 10. A zero totalLength yields infinite or NaN components.
						offset = offset*viewLength/totalLength;
						if (UnityEngine.Debug.isDebugBuild)
	   					{
						    UnityEngine.Debug.Log("doDragtoScroll offset = " + offset);
						}
					}
				}
				return offset;
			}
			
			//===========
			// WaitForSeconds() Approach
			//===========
			public static IEnumerator WaitForSeconds(float period) 
			{
			    // Uses unscaled real time, so the wait still ends when Time.timeScale is 0. It
			    // yields one frame at a time and has to be run with StartCoroutine.
			    float pauseEndTime = Time.realtimeSinceStartup + period;
			    if (UnityEngine.Debug.isDebugBuild)
	   			{
				    UnityEngine.Debug.Log("WaitForSeconds pauseEndTime = " + pauseEndTime);
				}
			    while (Time.realtimeSinceStartup < pauseEndTime) {
			    	if (UnityEngine.Debug.isDebugBuild)
	   				{
				        UnityEngine.Debug.Log("WaitForSeconds Time.realtimeSinceStartup = " + Time.realtimeSinceStartup);
				    }
				    yield return 0;
			    }
			     if (UnityEngine.Debug.isDebugBuild)
	   			{
				    UnityEngine.Debug.Log("WaitForSeconds Done");
				}
			}
		
			
			public static IEnumerator GUIFade(float start, float end, float length) 
		    {
		        // i advances by deltaTime/length, so the fade takes about length seconds of scaled
		        // time, roughly 120 steps for 2 seconds at 60 fps. The loop stops short of exactly
		        // 1, so the line after it sets the end value.
		        for (float i = 0.0f; i <= 1.0f; i += Time.deltaTime * (1.0f/length)) {
		            guiAlpha = Mathf.Lerp(start, end, i);
		            yield return null;
		        }
		        guiAlpha = end;
		    }
			
			//================ array util ==========================
			public static int[] Shuffle(int[] array)
			{
				for (int i = 0; i < array.Length; i++)
				{
					// Fisher-Yates shuffle: the integer Random.Range excludes its maximum, so
					// index lies in i..Length-1. The array is shuffled in place and the same array
					// is returned.
					int index = Random.Range(i, array.Length);
					if (index != i)
					{
						int temp = array[i];
						array[i] = array[index];
						array[index] = temp;
					}
				}
				return array;
			}
			
			public static void tracedata (string[] data)
			{
			// debug
				for (int i = 0; i < data.Length; i ++)
				{
					// The loops run in every build; only the logging depends on a development
					// build.
					if (UnityEngine.Debug.isDebugBuild)
	   				{
						UnityEngine.Debug.Log ("tracedata = " + data[i]);
					}
				}
			}
			
			public static void tracedata (string[][] data)
			{
			// debug
				for (int i = 0; i < data.Length; i ++)
				{
					for (int j = 0; j < data[i].Length; j ++)
					{
						if (UnityEngine.Debug.isDebugBuild)
	   					{
				            UnityEngine.Debug.Log ("tracedata = " + data[i][j]);
						}
					}
				}
			}
			
			public static void tracedata (string[][][] data)
			{
			// debug
				for (int i = 0; i < data.Length; i ++)
				{
					for (int j = 0; j < data[i].Length; j ++)
					{
						for (int k = 0; k < data[i][j].Length; k ++)
						{
							if (UnityEngine.Debug.isDebugBuild)
	   						{
				    	        UnityEngine.Debug.Log ("tracedata = " + data[i][j][k]);
							}
						}
					}
				}
			}
			
			//=== 字符串截断，添加换行符
			//
			//最好在最后一个字符后再添加一个空格，对于最后一个单词正确处理截断和换行十分有用。
			//
			//@param _str(string): 文本内容.
			//@param _charsPerLine(number): 每行多少个字符
			//@param _forceWrap(boolean): 是否超出边界直接截取，
			//                             false时边界处如果非空格则寻找空格处进行换行
			//@return(string): 
			//
	    	public static string lineWrap( string _str, int _charsPerLine, bool _forceWrap )
	    	{ 
	     	//If no reason to wrap, don't wrap.
				if (_str.Length < _charsPerLine)
				{
					// Only strictly shorter strings are returned unchanged; a string exactly
					// _charsPerLine long still goes through the loop.
					return _str;
				}
				string str = string.Empty;
				
			    // contents holds the text since the last space or newline that has not yet been
			    // committed to str, and idx counts characters on the current output line, pending
			    // ones included.
			    string contents = string.Empty;
			
			    int idx0 = 0;
			   
			    int idx = 0;
			    // Marks that the pending word has already been moved to a new line, so a second
			    // overflow of the same word is not moved again.
			    bool wordWrapped = false;
			   
			    while ( idx0 < _str.Length ){
			    	contents += _str[idx0];
					idx ++;
					if (_str[idx0] == ' ')
					{
						str += contents;
						contents = string.Empty;
						wordWrapped = false;
					}
					else if (_str[idx0] == '\n')
					{
						str += contents;
						contents = string.Empty;
						idx = 0;
					}
					// Trace for "ab cd" with 4 per line and no force: "ab " is committed at the
					// space with idx 3. Then 'c' brings idx to 4, so a newline is inserted before
					// the pending word and idx becomes 1, giving "ab \ncd".
					if ( idx >= _charsPerLine ){ // It's long enough to wrap...
							if( !wordWrapped ){ // move the current word to the following line
				                str += '\n';
				                idx = contents.Length;
				                wordWrapped = true;
				            }
				            else if ( _forceWrap ){ // the word alone exceeds the line, cut it
				                // Only with _forceWrap is an overlong word cut. Otherwise the word
				                // runs past the limit until the next space, and the character
				                // after that starts a new line.
				                str = str + contents + '\n';
				                contents = string.Empty;
				                wordWrapped = true;
				                idx = 0;
				            }
					}
					
			 			idx0 ++;
				}
					// Appends the final pending word, since no trailing space committed it.
					str += contents;
			    return str;
			  
		    } //lineWrap
			
		public static string LineBreaks(string message, int charWidth, int lineWidth){
				return message;
		} //LineBreaks
		
			 public static string FormatString(string s)
			    {
			        // Greedy wrapping at 80 columns on single spaces. Every word gets a space or
			        // newline in front of it, so "a  b" keeps its double space because Split
			        // yields an empty word between the two spaces.
			        var words = s.Split(' ');
			        var current = string.Empty;
			        var lineLength = 0;
			
			        foreach (var word in words)
			        {
			            // The +1 counts the separating space; after a newline the count restarts
			            // at the word's own length.
			            if (lineLength + word.Length + 1 <= 80)
			            {
			                current += " " + word;
			                lineLength += word.Length + 1;
			            }
			            else
			            {
			                current += "\n" + word;
			                lineLength = word.Length;
			            }
			        }
			        // Drops the leading separator, which is a newline when the first word is 80
			        // characters or longer. An empty input becomes " " and then "".
			        return  current.Remove(0, 1);
			    } // Format String
		} // class Utility
	}
} // namespace
