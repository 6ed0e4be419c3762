/// <summary>
/// Wraps a Java AdwoViewer banner object. The constructor maps the channel number to a banner unit
/// ID, fetches the current activity and builds the Java object, and the instance methods forward ad
/// calls to that object. The static isShowAds flag is shared by all instances. While it is false,
/// the constructor builds nothing and setupAds, destroyAds and destroyOldAds return at once.
/// disableAds clears the flag.
/// </summary>
public class AdwoViewer {	
	// Banner列表
	public const int BOTTOM = 80; //底部
	/// <summary>
	/// Equals CENTER_HORIZONTAL | CENTER_VERTICAL, that is 1 | 16 = 17; align values go to the Java
	/// setupAds unchanged.
	/// </summary>
	public const int CENTER = 17; //AdwoViewer.CENTER_HORIZONTAL | AdwoViewer.CENTER_VERTICAL;
	public const int CENTER_HORIZONTAL = 1; //水平居中
	public const int CENTER_VERTICAL = 16; //垂直居中
	public const int LEFT = 3; //左对齐
	public const int RIGHT = 5; //右对齐
	public const int TOP = 48; //顶部

	// 关键字
	public const string KEYWORDS = "Android App Game Action Arcade CS Counter Strike Gun 3D FPS Shooter Shooting Sniper Weapons Free";

	private const string MY_BANNER_UNIT_ID_Adwo = "ADWO_BANNER_UNIT_ID_PLACEHOLDER";
	private const string MY_BANNER_UNIT_ID_ADCN = "ADCN_BANNER_UNIT_ID_PLACEHOLDER";
	private const string MY_BANNER_UNIT_ID_AppChina = "APPCHINA_BANNER_UNIT_ID_PLACEHOLDER";
	/// <summary>
	/// Kept when opchannel matches no case in the constructor, e.g. channel 3 leaves this ID in
	/// place.
	/// </summary>
	private string MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_ADCN;//默认第1方
	public static bool isShowAds = true;//广告是否激活
	public AdwoViewer(int opchannel,int local,bool showDebug){
		if (isShowAds == false) {
			return;
		}
		switch (opchannel) {
		case 0://0开心011美国
			MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_ADCN;
			break;			
		case 1://1MOSO魔搜美国
			MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_Adwo;
			break;			
		case 5:// AC应用汇			
			MY_BANNER_UNIT_ID = MY_BANNER_UNIT_ID_AppChina;
			break;		

		default:
			break;
		}
		
		//创建AdView,开始是隐藏状态,当加载完广告后变为显示状态
		UnityEngine.AndroidJavaClass cls_UnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
		UnityEngine.AndroidJavaObject obj_Activity =  cls_UnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
		if (UnityEngine.Debug.isDebugBuild) {
		 	UnityEngine.Debug.Log("obj_Activity = " + obj_Activity);
		}
		UnityEngine.AndroidJavaClass cls_AdwoViewer = new UnityEngine.AndroidJavaClass("com.paladin.Adwo.AdwoViewer");
		if (UnityEngine.Debug.isDebugBuild) {
		 	UnityEngine.Debug.Log("setupAds cls_AdwoViewer = " + cls_AdwoViewer);
		}		
		// The Java object is built with the activity, the chosen unit ID and the debug flag. The
		// helper class and activity references are disposed right after, while obj_AdwoViewer is
		// kept for the later calls.
		obj_AdwoViewer = new UnityEngine.AndroidJavaObject("com.paladin.Adwo.AdwoViewer", obj_Activity, MY_BANNER_UNIT_ID, showDebug);
		cls_UnityPlayer.Dispose(); obj_Activity.Dispose(); cls_AdwoViewer.Dispose();
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("setupAds object = " + obj_AdwoViewer);
		}		
	}//end 构造函数

	//创建广告,广告的父view是adLayout,adLayout也要创建,参数调整在这里，添加到prefab中即可
	private UnityEngine.AndroidJavaObject obj_AdwoViewer;
	
	/**
	* 设置广告输出
	* @param adViewEnabled 是否显示广告						
	* @param align 广告的位置						
	*/		
	public void setupAds (bool adViewEnabled, int align) {
		setupAds (adViewEnabled, align, KEYWORDS, UnityEngine.Debug.isDebugBuild);
	}//end setupAds

	public void setupAds (bool adViewEnabled, int align, bool showDebug) {
		setupAds (adViewEnabled, align, KEYWORDS, showDebug);
	}//end setupAds	

	public void setupAds (bool adViewEnabled, int align, string keywords, bool showDebug) {
		if (isShowAds == false) {
			return;//防止打开广告
		}//end if
		// The Java setupAds takes the enabled state as 1 or 0, not as a bool.
		int i_adViewEnabled = 0;
		if (adViewEnabled) 
			i_adViewEnabled = 1;
		obj_AdwoViewer.Call ("setupAds", i_adViewEnabled, align, keywords, showDebug);
	}//end setupAds	
	
	// 销毁广告
	public void destroyAds (bool showDebug){
		if (isShowAds == false) {
			return;
		}
		obj_AdwoViewer.Call ("destroyAds", showDebug);
	}// end destroyAds
	
	// 销毁旧广告
	public void destroyOldAds (bool showDebug){
		if (isShowAds == false) {
			return;
		}
		obj_AdwoViewer.Call ("destroyOldAds", showDebug);
	}// end destroyOldAds
	
	// 禁用广告
	public void disableAds (bool showDebug){		
		// Cleared first, so every instance stops showing ads even if this one never built a Java
		// object; the null check below covers exactly that case.
		isShowAds = false;
		if (obj_AdwoViewer != null) {
			obj_AdwoViewer.Call ("destroyAds", showDebug);			
		}//end if
	}// end disableAds	
}
