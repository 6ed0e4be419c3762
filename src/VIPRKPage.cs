/*
 * Page that shows the user's id, a sharing button and, while not logged in, an immediate-mode text
 * field for a new id. Update polls the two custom buttons each frame, and OnGUI draws the field,
 * keeping only ASCII letters and digits and treating Return like the login button. A login sends
 * the typed id to mainScript.connectToVIPRKLogin and pauses the page, which stops both Update and
 * OnGUI until setPause(false) is called. enableLoginGameObject keeps isLogin the inverse of
 * whether the login object is shown.
 */
using UnityEngine;
using Paladin.Util;
using Paladin.GUI;

[System.Serializable]
public class VIPRKPage : MonoBehaviour
{
	public VIPRKMain mainScript;
	
	public GUIText idText;
	public GUIText getGoldText;
	public GUIText loginGoldText;
	public GUITexture kakaoTexture;
	public GUITexture loginTexture;
	
	private CustomButton kakaoButton = null;
	private CustomButton loginButton = null;
	
	public bool isLogin;
	public GameObject loginGameObject;
	public GUITexture loginAreaTexture;
	public string inputLoginText = null;
	public GUISkin loginGUISkin;
	public Rect input_Rect = new Rect();
	
	/// <summary>
	/// Maximum number of characters the text field accepts.
	/// </summary>
	public int inputDigit = 7;
	
	bool isPause = false;
	
	/// <summary>
	/// Set to 1 on login and counted down by frame time in Update until it reaches zero or just
	/// below.
	/// </summary>
	private float userHasHitReturnCnt = 0.0f;
	
	public virtual void Start ()
	{
		kakaoButton = new CustomButton(kakaoTexture);
		loginButton = new CustomButton(loginTexture);
		
		idText.text = ConstInstance.userIDBBS;
		
		// Shows the login object only when not logged in.
		enableLoginGameObject(!isLogin);				
		if(!isLogin && loginAreaTexture)
		{	
			input_Rect = loginAreaTexture.pixelInset;
			// A pixelInset counts y from the bottom and GUI rects from the top, so y is flipped,
			// e.g. screen height 480, inset y 100 and height 40 give 340.
			input_Rect.y = Screen.height - input_Rect.y - input_Rect.height;
			// The font is 5 px smaller than the field, e.g. a 40 px field gives size 35.
			loginGUISkin.textField.fontSize = (int)(loginAreaTexture.pixelInset.height - 5);
		}
	}

	public virtual void Update ()
	{
		if(isPause) return;
		// The click check runs only when the focus check is true, so both must pass in the same
		// frame.
		if( Utility.onButtonFocused_check (kakaoButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)
		&& Utility.onButtonClicked_check (kakaoButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED) )
			OnButtonKakao();
		
		if( Utility.onButtonFocused_check (loginButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)
		&& Utility.onButtonClicked_check (loginButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED) )
			OnButtonLogin();
		
		if(userHasHitReturnCnt > 0)	userHasHitReturnCnt -= Time.deltaTime;
	}
	
	public virtual void OnGUI()
	{
		if(isPause) return;
		
		if(!isLogin)
		{
			GUI.skin = loginGUISkin;
			
			Event e = Event.current;
			
			if(e.type == EventType.KeyDown && e.keyCode == KeyCode.Return) OnButtonLogin();
				
			// Any other character is cleared to '\0' before TextField sees the event, so only a-z,
			// A-Z and 0-9 can be typed.
			if( e.character < 'a' || e.character > 'z') 
				if( e.character < 'A' || e.character > 'Z')
					if( e.character < '0' || e.character > '9')
							e.character = '\0';
			
			inputLoginText = GUI.TextField(input_Rect, inputLoginText, inputDigit);
		}
	}
	
	public virtual void setPause(bool pause)
	{
		isPause = pause;
	}
	
	public virtual void OnButtonKakao()
	{
		if(mainScript) 	mainScript.PlaySound(0);
		
		if(ConstInstance.useKaKaoLink)
		{
			KaKaoLink kakaoLink =  KaKaoLink.instance();
			
			// Text placed where ##bonus appears in the description.
			string rewardMsg = "1,000";
			
			string kakaoDesc = "총쏘기로 같이 스트레스 해소해요\n추천 ID에 ##id를 등록하면 둘다 ##bonus골드를 받아요";
			kakaoDesc = kakaoDesc.Replace("##id", ConstInstance.userIDBBS );
			kakaoDesc = kakaoDesc.Replace("##bonus", rewardMsg );

			string playURL = "https://m.facebook.com/samplestudio";
			
			// Sent only when the sharing flag is on; otherwise the button just plays its sound.
			kakaoLink.sendAppData((int)ConstInstance.operatorChannel
				, (int)ConstInstance.buildLocal, ConstInstance.isPaidVersion, playURL, kakaoDesc, false);
		}
	}
	
	public virtual void OnButtonLogin()
	{		
		// An empty id, or one equal to the current id, only plays sound 1 and does not log in.
		if(inputLoginText == string.Empty || inputLoginText == ConstInstance.userIDBBS)
		{
			if(mainScript) 	mainScript.PlaySound(1);
			return;
		}
		
		// Pausing first stops further clicks or Return presses from sending the login again.
		setPause(true);
		
		userHasHitReturnCnt = 1;
		
		if(mainScript) 
		{
			mainScript.PlaySound(0);
			mainScript.connectToVIPRKLogin(inputLoginText);
		}
	}
	
	public virtual void enableLoginGameObject(bool is_enable)
	{
		isLogin = !is_enable;
		// SetActiveRecursively also shows or hides every child of the login object.
		if(loginGameObject) 	loginGameObject.SetActiveRecursively(is_enable);
	}
}
