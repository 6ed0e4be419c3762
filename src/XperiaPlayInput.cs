/*
 * Turns Xperia Play keys and the secondary touch surface into state that other scripts poll. A
 * single instance survives scene loads, and each Update runs run(). run() re-reads the
 * keypad-hidden setting every two seconds and rebuilds the button bitmask from keys. It then reads
 * the two touch pads and turns held arrow keys into an accelerating speed. CheckKeyCode must run
 * before KeyDoing, because KeyDoing reads the KeyState that was rebuilt from zero that same frame.
 * The stick getters scale the pad offsets past a dead zone, either by distance from the pad centre
 * or by the per-frame drag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pairs a GameObject with a Hashtable of values.
/// </summary>
public struct XPlayUIStruct
{    
	
	public GameObject go;    
	
	public Hashtable ht;
	
	
	public XPlayUIStruct(GameObject go_,Hashtable ht_)
	{
		//Init
		go = go_;
		ht = ht_;
	}    
	

}

public class XperiaPlayInput : MonoBehaviour 
{
	//keyboardHidden 
	private const int NAVIGATIONHIDDEN_UNDEFINED = 0;
	/// <summary>
	/// These match Android Configuration navigationHidden values, and hardKeyboardHidden uses the
	/// same numbers. keyboardState is compared against them.
	/// </summary>
	private const int NAVIGATIONHIDDEN_NO = 1;
	private const int NAVIGATIONHIDDEN_YES = 2;

	// navigation from configuration.
	private const int NAVIGATION_UNDEFINED = 0;
	/// <summary>
	/// Android Configuration navigation values. navigationKind is read from that field and only
	/// appears in the log text.
	/// </summary>
	private const int NAVIGATION_NONAV = 1;
	private const int NAVIGATION_DPAD = 2;
	private const int NAVIGATION_TRACKBALL = 3;
	private const int NAVIGATION_WHEEL = 4;

	/// <summary>
	/// Each button is one bit, so KeyState can hold several at once. The four arrows fill the low
	/// four bits, which KeyDoing masks with 0xf.
	/// </summary>
	public const int BTN_UP = 0x1;
	public const int BTN_DOWN = 0x2;
	public const int BTN_LEFT = 0x4;
	public const int BTN_RIGHT = 0x8;
	public const int BTN_MENU = 0x10;
	public const int BTN_SELECT = 0x20;
	public const int BTN_START = 0x40;
	public const int BTN_L = 0x80;
	public const int BTN_R = 0x100;
	public const int BTN_TRIANGLE = 0x200;
	public const int BTN_X = 0x400;
	public const int BTN_SQUARE = 0x800;
	public const int BTN_CIRCLE = 0x1000;
	
	private int keyboardState = 0;
	private bool sonyEriccssonHack = false;
	private	string navStr;
	private string pressKey;
    private int navigationKind;
    private Vector2 leftStickVector; 
    private Vector2 rightStickVector; 	
    private Vector2 lDiff;
    private Vector2 rDiff;
    private bool leftStickDown = false;
    private bool rightStickDown = false;
    private Touch touch;
	private Vector2 touchPosition;
    private AndroidJavaObject currentConfig;
	
	private int keyDownState = 0;
	private int moveDirection = 0;
    /// <summary>
    /// Seconds the arrow keys have been held. It is capped at timeToAcceleration and drives the
    /// speed ramp in KeyDoing.
    /// </summary>
    private float timeToAccelerationCnt = 0;
    private float timeToStickLAccelerationCnt = 0;
    private float timeToStickRAccelerationCnt = 0;
	private Vector2 movePos = new Vector2(0, 0);

	//二指觸控螢幕範圍
	private Vector2 secondaryLeftStickCenter = new Vector2(180f, 180f);
	/// <summary>
	/// Centres in pixels on the secondary touch surface. A touch within secondaryPadRadiusInPixels
	/// (225) of a centre is on that pad. The centres are 606 px apart, more than twice the radius,
	/// so one touch can never be on both pads.
	/// </summary>
	private Vector2 secondaryRightStickCenter = new Vector2(786f, 180f);
	private float secondaryPadRadiusInPixels = 225F;

	/// <summary>
	/// Both ramps last 0.3 s: movePos goes from initMoveSpeed to endMoveSpeed, and the stick
	/// divisors use the same span.
	/// </summary>
	private float timeToAcceleration = 0.3f;	
	private float timeToStackAcceleration = 0.3f;	
	private float initMoveSpeed = 1f;
	private float endMoveSpeed = 12f;	
    protected Vector2 AccumulativeMoveDistanceL = Vector2.zero;
    protected Vector2 AccumulativeMoveDistanceR = Vector2.zero;
	/// <summary>
	/// Divisors applied to the stick offset after the dead zone, so a larger value gives a smaller
	/// output.
	/// </summary>
	private float stickVectorRatioX = 10F;
	private float stickVectorRatioY = 15F;
	private float stickVectorRatioMini = 20F;
	/// <summary>
	/// Dead zone in pixels per axis: offsets smaller than this give zero on that axis.
	/// </summary>
	private Vector2 stickVectorEffectRange = new Vector2(16, 16);

    /// <summary>
    /// STICK_MOVE uses the touch's offset from the pad centre. ACCUMULATIVE_MOVE uses how far the
    /// touch moved since the previous frame.
    /// </summary>
    public enum STICK_VECTOR_MOVE_KIND
    {
        STICK_MOVE = 0,
        ACCUMULATIVE_MOVE
    }
    private STICK_VECTOR_MOVE_KIND stickMoveKind = STICK_VECTOR_MOVE_KIND.STICK_MOVE; 

    protected Vector2 lastPositionL = Vector2.zero;
    protected Vector2 lastdetaPositionL = Vector2.zero;
    protected Vector2 lastPositionR = Vector2.zero;
    protected Vector2 lastdetaPositionR = Vector2.zero;

	/// <summary>
	/// Interval in seconds between re-reads of the keypad-hidden setting. The Cnt field holds the
	/// next due time in realtimeSinceStartup.
	/// </summary>
	private float timeCheckForPhoneSlidedStatus = 2f;
	private float timeCheckForPhoneSlidedStatusCnt = 0f;
	
	//0 = undefined
	//1 = no keyboard
	//2 = keyboard
	public int KeyboardState { get { return keyboardState; } set { keyboardState = value;} }
	public bool isSEXplay { get { return sonyEriccssonHack; } set { sonyEriccssonHack = value; } }
	public int KeyState { get { return keyDownState; } set { keyDownState = value;} }	
	public float MoveSpeed { get { return initMoveSpeed; } set { initMoveSpeed = value; } }	
	public float EndMoveSpeed { get { return endMoveSpeed; } set { endMoveSpeed = value; } }
	public Vector2 MovePos { get { return movePos; } set { movePos = value; } }

	public float StickVectorRatioX { get { return stickVectorRatioX; } set { stickVectorRatioX = value; } }
	public float StickVectorRatioY { get { return stickVectorRatioY; } set { stickVectorRatioY = value; } }
	public float StickVectorRatioMini { get { return stickVectorRatioMini; } set { stickVectorRatioMini = value; } }
	public Vector2 StickVectorEffectRange { get { return stickVectorEffectRange; } set { stickVectorEffectRange = value; } }

	public STICK_VECTOR_MOVE_KIND StickMoveKind { get { return stickMoveKind; } set { stickMoveKind = value; } }

	/// <summary>
	/// Set by the first Awake and used to reject later copies.
	/// </summary>
	public static XperiaPlayInput instance;
	
	/// <summary>
	/// Adding the component by name runs its Awake, which either makes it the instance or destroys
	/// the new object.
	/// </summary>
	public static GameObject CreateXperiaPlayInputGameObject()
	{
		GameObject XperiaPlayInputGameObject = new GameObject("XperiaPlayInput");
		XperiaPlayInputGameObject.AddComponent("XperiaPlayInput");

		if (Debug.isDebugBuild)
			Debug.Log ("XperiaPlayInput - CreateXperiaPlayInputGameObject");
		
		return XperiaPlayInputGameObject;
	}

    // Use this for initialization
	void Awake () 
	{
        // A second copy destroys its whole GameObject, so the first instance stays the only one.
        if (instance != null)
        {
            Destroy(gameObject);

			if (Debug.isDebugBuild)
				Debug.Log("XperiaPlayInput Awake:Destroy ");
		}
		else
		{
            instance = this;
            gameObject.name = this.GetType().ToString();
            DontDestroyOnLoad(this);

			if (Debug.isDebugBuild)
                Debug.Log("XperiaPlayInput Awake: instance");

			// Fetches the Configuration of the current Android activity once and keeps it. Later
			// reads call Get on this stored object.
			using (AndroidJavaClass clazz = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject activityObj = clazz.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject resources = activityObj.Call<AndroidJavaObject>("getResources");
				currentConfig = resources.Call<AndroidJavaObject>("getConfiguration");
			}			

			init ();
		}
	}

	// Use this for initialization
	public void Start () 
	{
	}
	// Use this for initialization
	public void init () 
	{
		// Only logs the secondary touch size; nothing here stores it.
		if (AndroidInput.secondaryTouchEnabled)
			if (Debug.isDebugBuild)
                Debug.Log("AndroidInput.secondaryTouchWidth=" + AndroidInput.secondaryTouchWidth + ", AndroidInput.secondaryTouchHeight=" + AndroidInput.secondaryTouchHeight);

		if (currentConfig != null)
			navigationKind = currentConfig.Get<int>("navigation");
		
		//  Check Input State
		if (currentConfig != null)
			keyboardState = currentConfig.Get<int>("hardKeyboardHidden");
		
        // Sony Ericsson Xperia Play - WORKAROUND IT FOR NOW
        if (SystemInfo.deviceModel.Contains("Sony Ericsson"))
        {
            // On models whose name contains R800 or Z1i, the keypad state comes from
            // navigationHidden instead of hardKeyboardHidden. The flag makes the periodic re-check
            // read the same field.
            if( SystemInfo.deviceModel.Contains("R800") || SystemInfo.deviceModel.Contains("Z1i"))
            {
				if (currentConfig != null)
					keyboardState = currentConfig.Get<int>("navigationHidden");

                sonyEriccssonHack = true;
            }
        }

        if (keyboardState == NAVIGATIONHIDDEN_NO) // Xperia Play is in game mode
        {
            navStr = string.Format("Keypad Available, Sony Device: {0} (nav={1})", sonyEriccssonHack, navigationKind);
        }
        else if (keyboardState == NAVIGATIONHIDDEN_YES) // Xperia Play is in phone mode
        {
            navStr = string.Format("Keypad Hidden, Sony Device: {0} (nav={1})", sonyEriccssonHack, navigationKind);
        }
        else if (keyboardState == NAVIGATIONHIDDEN_UNDEFINED) // Xperia Play is whatever
        {
            navStr = string.Format("Keypad Undefined, Sony Device: {0} (nav={1})", sonyEriccssonHack, navigationKind);
        }
        else
        {
            navStr = string.Format("IMPOSSIBLE!!! ;-) Sony Device: {0}", sonyEriccssonHack);
        }
		// Schedules the first re-check two seconds after init.
		timeCheckForPhoneSlidedStatusCnt = timeCheckForPhoneSlidedStatus + Time.realtimeSinceStartup;
		if (Debug.isDebugBuild)
			Debug.Log(string.Empty + navStr);
	}
	
	public void run ()
	{
		// Starts the re-read at most once per interval; the next due time is pushed forward right
		// away.
		if (timeCheckForPhoneSlidedStatusCnt < Time.realtimeSinceStartup)
		{
			StartCoroutine(CheckForPhoneSlidedStatus());
			timeCheckForPhoneSlidedStatusCnt = timeCheckForPhoneSlidedStatus + Time.realtimeSinceStartup;
		}

		// Order matters: keys, then touches, then movement that is derived from the keys.
		CheckKeyCode();

		GetSecondaryTouchInputNoPhases();

		KeyDoing();
	}
	
	// Update is called once per frame
	public void Update () 
	{
		//When running with other app, has Crach some time
		run();
	}

	
	/// <summary>
	/// The field is read before the yield, so the wait only delays the end of the coroutine. The
	/// spacing between reads comes from run().
	/// </summary>
	IEnumerator CheckForPhoneSlidedStatus()
	{
        if (sonyEriccssonHack)
        {
			if (currentConfig != null)
				keyboardState = currentConfig.Get<int>("navigationHidden");
        }
		else
		{
			if (currentConfig != null)
				keyboardState = currentConfig.Get<int>("hardKeyboardHidden");
		}
		
		yield return new WaitForSeconds(timeCheckForPhoneSlidedStatus);
	}
	
	
	
	public bool GetKeyboardState()
	{
		// In the editor this always reports the keypad as available, so key input can be tested
		// without a device.
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			return true;
			
		if (keyboardState == NAVIGATIONHIDDEN_NO)
			return true;
		
		return false;		
	}

	public bool GetStickDownState()
	{
		if (leftStickDown || rightStickDown)
			return true;

		return false;
	}

	/// <summary>
	/// In STICK_MOVE the divisors depend on how long the pad has been held. Before 0.3 s, X is
	/// Lerp(20, 30, t/0.3) and Y is 1.5 times X. After that, X is 10 and Y is 15. For an offset of
	/// (116, 0): at 0.15 s X is 25, giving (116-16)/25 = 4; after the ramp it gives (116-16)/10 =
	/// 10.
	/// </summary>
	public Vector2 GetLeftStickVectorPos()
	{
		Vector2 stick_vector_pos;
        if (stickMoveKind == STICK_VECTOR_MOVE_KIND.ACCUMULATIVE_MOVE)
        {
            stick_vector_pos = GetStickVectorAccumulativePos(leftStickVector);
        }
        else
        {
			float tmpStickVectorRatioX = 0F;
			float tmpStickVectorRatioY = 0F;

			if (timeToStickLAccelerationCnt < timeToStackAcceleration)
			{
				tmpStickVectorRatioX = Mathf.Lerp(stickVectorRatioMini, stickVectorRatioMini + stickVectorRatioX, timeToStickLAccelerationCnt / timeToStackAcceleration);
				tmpStickVectorRatioY = tmpStickVectorRatioX + tmpStickVectorRatioX / 2F;
			}
			else
			{
				tmpStickVectorRatioX = stickVectorRatioX;
				tmpStickVectorRatioY = stickVectorRatioY;
			}

			stick_vector_pos = GetStickVectorPos(leftStickVector, stickVectorEffectRange, tmpStickVectorRatioX, tmpStickVectorRatioY);
        }

		return stick_vector_pos;
	}

	/// <summary>
	/// Same steps as the left stick, using the right pad's vector and timer.
	/// </summary>
	public Vector2 GetRightStickVectorPos()
	{		
		Vector2 stick_vector_pos;
        if (stickMoveKind == STICK_VECTOR_MOVE_KIND.ACCUMULATIVE_MOVE)
        {
            stick_vector_pos = GetStickVectorAccumulativePos(rightStickVector);
        }
        else
        {
			float tmpStickVectorRatioX = 0F;
			float tmpStickVectorRatioY = 0F;
			
			if (timeToStickRAccelerationCnt < timeToStackAcceleration)
			{
				tmpStickVectorRatioX = Mathf.Lerp(stickVectorRatioMini, stickVectorRatioMini + stickVectorRatioX, timeToStickRAccelerationCnt / timeToStackAcceleration);
				tmpStickVectorRatioY = tmpStickVectorRatioX + tmpStickVectorRatioX / 2F;
			}
			else
			{
				tmpStickVectorRatioX = stickVectorRatioX;
				tmpStickVectorRatioY = stickVectorRatioY;
			}

			stick_vector_pos = GetStickVectorPos(rightStickVector, stickVectorEffectRange, tmpStickVectorRatioX, tmpStickVectorRatioY);
        }

		return stick_vector_pos;
	}

    /// <summary>
    /// Uses a dead zone of 1 px, and each axis has its own divisor that falls from 2 to 0.5 as the
    /// drag grows toward 180 px. Lerp clamps, so larger drags keep 0.5. Example: a 90 px drag gives
    /// divisor 1.25 and output (90-1)/1.25 = 71.2.
    /// </summary>
    public Vector2 GetStickVectorAccumulativePos(Vector2 pos)
    {
        Vector2 AccumulativeMoveVector;
        Vector2 PosAbsValue;

        PosAbsValue.x = Mathf.Abs(pos.x);
        PosAbsValue.y = Mathf.Abs(pos.y);

        AccumulativeMoveVector = GetStickVectorPos(pos, new Vector2(1F, 1F), Mathf.Lerp(2F, 0.5F, PosAbsValue.x / 180F), Mathf.Lerp(2F, 0.5F, PosAbsValue.y / 180F));

        return AccumulativeMoveVector;
    }

    /// <summary>
    /// Each axis outside the dead zone gives its distance past the edge, keeping its sign, divided
    /// by the ratio. Y is negated. Example: pos (-30, 40), range 16, ratios 10 and 15 give x = -1.4
    /// and y = -1.6. An axis inside the range stays 0.
    /// </summary>
    private Vector2 GetStickVectorPos(Vector2 pos, Vector2 stick_vector_effect_range, float stick_vector_ratio_x, float stick_vector_ratio_y)
    {
		Vector2 vector = Vector2.zero;

		if (pos != Vector2.zero)
		{
			if (pos.x >= stick_vector_effect_range.x)
			{
				vector.x = (pos.x - stick_vector_effect_range.x) / stick_vector_ratio_x;
			}
			else if (pos.x <= -stick_vector_effect_range.x)
			{
				vector.x = (pos.x + stick_vector_effect_range.x) / stick_vector_ratio_x;
			}

			if (pos.y >= stick_vector_effect_range.y)
			{
				vector.y = -((pos.y - stick_vector_effect_range.y) / stick_vector_ratio_y);
			}
			else if (pos.y <= -stick_vector_effect_range.y)
			{
				vector.y = -((pos.y + stick_vector_effect_range.y) / stick_vector_ratio_y);
			}
		}

		return vector;
	}

	private void KeyDoing()
	{
		// The masked value is at most 15, which is below BTN_MENU (16), so this branch runs
		// exactly when some arrow bit is set.
		if (((KeyState & 0xf) < BTN_MENU) && ((KeyState & 0xf) > 0))
		{
			// For man walk to front back (Z) 
			if (GetKeyState(BTN_LEFT))
			{
				// Pressing the opposite arrow swaps the direction bit and restarts the ramp from
				// zero. Holding the same direction adds the frame time. Each axis adds separately,
				// so a diagonal adds deltaTime twice per frame.
				if (GetMoveDirectionState(BTN_RIGHT))
				{
					moveDirection ^= BTN_RIGHT;
					moveDirection |= BTN_LEFT;
					timeToAccelerationCnt = 0f;
				}
				else
				{
					moveDirection |= BTN_LEFT;
				    timeToAccelerationCnt += Time.deltaTime;
				}
			}
			else  if (GetKeyState(BTN_RIGHT))
			{
				if (GetMoveDirectionState(BTN_LEFT))
				{
					moveDirection ^= BTN_LEFT;
					moveDirection |= BTN_RIGHT;
					timeToAccelerationCnt = 0f;
				}
				else
				{
					moveDirection |= BTN_RIGHT;
				    timeToAccelerationCnt += Time.deltaTime;
				}
			}
			else
			{
				// With neither arrow held on this axis, its direction bits are cleared.
				moveDirection &= (~(BTN_LEFT | BTN_RIGHT));
			}
				
			// For man walk to left right (X) 
			if (GetKeyState(BTN_UP))
			{
				if (GetMoveDirectionState(BTN_DOWN))
				{
					moveDirection ^= BTN_DOWN;
					moveDirection |= BTN_UP;
					timeToAccelerationCnt = 0f;
				}
				else
				{
					moveDirection |= BTN_UP;
				    timeToAccelerationCnt += Time.deltaTime;
				}
			}
			else if (GetKeyState(BTN_DOWN))
			{
				if (GetMoveDirectionState(BTN_UP))
				{
					moveDirection ^= BTN_UP;
					moveDirection |= BTN_DOWN;
					timeToAccelerationCnt = 0f;
				}
				else
				{
					moveDirection |= BTN_DOWN;
				    timeToAccelerationCnt += Time.deltaTime;
				}
			}
			else
			{
				moveDirection &= (~(BTN_UP | BTN_DOWN));
			}

			// Example: after 0.15 s of one held arrow, speed is Lerp(1, 12, 0.5) = 6.5. After 0.3
			// s or more it stays at 12.
			if (timeToAccelerationCnt >= timeToAcceleration)
			{
				timeToAccelerationCnt = timeToAcceleration;
			}
			
			movePos.x = Mathf.Lerp(initMoveSpeed, endMoveSpeed, (timeToAccelerationCnt / timeToAcceleration));
			movePos.y = movePos.x;
		}
		else
		{
			// With no arrow held, speed, direction and the ramp all reset.
			movePos.x = 0;
			movePos.y = 0;
			moveDirection = 0;
			timeToAccelerationCnt = 0f;
		}
	}

	
	/// <summary>
	/// True if any bit of the given mask is set in this frame's KeyState.
	/// </summary>
	public bool GetKeyState(int key_state)
	{
		if ((KeyState & key_state) > 0)
			return true;

		return false;
	}
	
	public bool GetMoveDirectionState(int key_state)
	{
		if ((moveDirection & key_state) > 0)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// True while any movement direction bit is set.
	/// </summary>
	public bool GetMoveDirectionState()
	{
		if (moveDirection > 0)
			return true;
		
		return false;
	}
	
	private void CheckKeyCode()
	{		
		// Arrows and X use GetKey, so their bits stay set while the key is held. The other buttons
		// use GetKeyDown, so their bits are set only on the frame of the press.
		KeyState = 0;
		if(Input.anyKey)
		{
			pressKey = string.Empty;
			//Arrow Left
			if(Input.GetKey(KeyCode.LeftArrow))
			{
				pressKey = "Arrow Left";
                 KeyState |= BTN_LEFT;
			}
			
			//Arrow Right
			if(Input.GetKey(KeyCode.RightArrow))
			{
				pressKey += "Arrow Right";
                 KeyState |= BTN_RIGHT;
			}
			
			//Arrow Up
			if(Input.GetKey(KeyCode.UpArrow))
			{
				pressKey += "Arrow Up";
                 KeyState |= BTN_UP;
			}
			
			//Arrow Down
			if(Input.GetKey(KeyCode.DownArrow))
			{
				pressKey += "Arrow Down";
                KeyState |= BTN_DOWN;
			}
			
			//Xplay X
			if(Input.GetKey("joystick button 0") || Input.GetKey(KeyCode.X))
			{
				pressKey += "X";
                 KeyState |= BTN_X;
			}
			
			//Xplay Square
			if(Input.GetKeyDown("joystick button 1") || Input.GetKeyDown(KeyCode.E))
			{
				pressKey += "Square";
                 KeyState |= BTN_SQUARE;
			}
			
			//Xplay Triangle
			if(Input.GetKeyDown("joystick button 2") || Input.GetKeyDown(KeyCode.C))
			{
				pressKey += "Triangle";
                 KeyState |= BTN_TRIANGLE;
			}
			
			//Xplay Circle
			if(Input.GetKeyDown("joystick button 3") || Input.GetKeyDown(KeyCode.R))
			{
				pressKey += "Circle";
                 KeyState |= BTN_CIRCLE;
			}
			
			//Left Shoulder Button
			if(Input.GetKeyDown(KeyCode.LeftShift))
			{
				pressKey += "Left Shoulder Button";
                 KeyState |= BTN_L;
			}
	
							
			//Right Shoulder Button
			if(Input.GetKeyDown(KeyCode.RightShift))
			{
				pressKey += "Right Shoulder Button";
                 KeyState |= BTN_R;
			}
			
			//Select
			if(Input.GetKeyDown(KeyCode.Pause) || Input.GetKeyDown(KeyCode.Escape))
			{
				pressKey += "Select";
 				KeyState |= BTN_SELECT;
			}
			
			//Start
			if(Input.GetKeyDown(KeyCode.Return))
			{
				pressKey += "Start";
 				KeyState |= BTN_START;
			}
			
			//menu
			if(Input.GetKeyDown(KeyCode.Menu))
			{
				pressKey += "Android Menu";
 				KeyState |= BTN_MENU;
			}
			
			//Android Back
			if(Input.GetKeyDown(KeyCode.Escape))
			{
                // Escape also sets BTN_SELECT above; here it replaces the whole label.
                pressKey = "Android Back";
			}
		}
		else
		{
            // When no key at all is down, this also clears the direction and ramp that KeyDoing
            // keeps.
            moveDirection = 0;
			pressKey = "Nothing";
			timeToAccelerationCnt = 0f;
		}
	}

	private void GetSecondaryTouchInputNoPhases()
	{
		// Does nothing without a secondary touch surface, so the stick vectors and pad flags keep
		// their last values.
		if (AndroidInput.secondaryTouchEnabled)
		{
			int count = AndroidInput.touchCountSecondary;
			// A pad is down when any touch is on it; a pad no touch is on is released.
			leftStickDown = false;
			rightStickDown = false;
			if(count == 0)
			{
                leftStickVector = Vector2.zero;
				rightStickVector = Vector2.zero;

				timeToStickLAccelerationCnt = 0f;
				timeToStickRAccelerationCnt = 0f;
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					touch = AndroidInput.GetSecondaryTouch(i);
					touchPosition = touch.position;

					lDiff = new Vector2(touchPosition.x - secondaryLeftStickCenter.x, touchPosition.y - secondaryLeftStickCenter.y);
					bool onLeftPad = lDiff.sqrMagnitude <= secondaryPadRadiusInPixels * secondaryPadRadiusInPixels;
					
					rDiff = new Vector2(touchPosition.x - secondaryRightStickCenter.x, touchPosition.y - secondaryRightStickCenter.y);
					bool onRightPad = rDiff.sqrMagnitude <= secondaryPadRadiusInPixels * secondaryPadRadiusInPixels;
					if (onLeftPad)
					{
						leftStickDown = true;
                        if (stickMoveKind == STICK_VECTOR_MOVE_KIND.ACCUMULATIVE_MOVE)
                        {
                            // In ACCUMULATIVE_MOVE, a touch that begins or rests re-anchors and
                            // gives zero. A moved touch gives the delta since the previous frame.
                            // The sum is zeroed right after, so it never holds more than one
                            // frame's delta. Other phases leave the vector as it was.
                            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                            {
                                lastPositionL = touch.position;
                                leftStickVector = Vector2.zero;
                            }
                            else if (touch.phase == TouchPhase.Moved)
                            {
                                lastdetaPositionL = touch.position - lastPositionL;

                                lastPositionL = touch.position;

                                AccumulativeMoveDistanceL += lastdetaPositionL;

                                leftStickVector = AccumulativeMoveDistanceL;

                                AccumulativeMoveDistanceL = Vector2.zero;
                            }
                        }
                        else
                        {
                            // The hold time is capped at the ramp length, which
                            // GetLeftStickVectorPos uses to pick its divisors.
                            leftStickVector = lDiff;
                            timeToStickLAccelerationCnt += Time.deltaTime;
                            if (timeToStickLAccelerationCnt >= timeToStackAcceleration)
                            {
                                timeToStickLAccelerationCnt = timeToStackAcceleration;
                            }
                        }
					}
					
					if(onRightPad)
					{
						rightStickDown = true;
                        if (stickMoveKind == STICK_VECTOR_MOVE_KIND.ACCUMULATIVE_MOVE)
                        {
                            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                            {
                                lastPositionR = touch.position;
                                rightStickVector = Vector2.zero;
                            }
                            else if (touch.phase == TouchPhase.Moved)
                            {
                                lastdetaPositionR = touch.position - lastPositionR;

                                lastPositionR = touch.position;

                                AccumulativeMoveDistanceR += lastdetaPositionR;

                                rightStickVector = AccumulativeMoveDistanceR;

                                AccumulativeMoveDistanceR = Vector2.zero;
                            }
                        }
                        else
                        {
                            // Mirrors the left pad, using the offset from the right centre.
                            rightStickVector = rDiff;
                            timeToStickRAccelerationCnt += Time.deltaTime;
                            if (timeToStickRAccelerationCnt >= timeToStackAcceleration)
                            {
                                timeToStickRAccelerationCnt = timeToStackAcceleration;
                            }
                        }
					}
				}
				// A pad that no current touch landed on is zeroed, and its ramp restarts on the
				// next touch.
				if (!leftStickDown)
				{
					leftStickVector = Vector2.zero;
					timeToStickLAccelerationCnt = 0f;
				}
				if (!rightStickDown)
				{
					rightStickVector = Vector2.zero;
					timeToStickRAccelerationCnt = 0f;
				}
			}
		}
	}	
}
