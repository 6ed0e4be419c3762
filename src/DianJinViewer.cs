public class DianJinViewer {	
	
	// Banner列表
	public const int BOTTOM = 80; //底部
	public const int CENTER = 17; //AdwoViewer.CENTER_HORIZONTAL | AdwoViewer.CENTER_VERTICAL;
	public const int CENTER_HORIZONTAL = 1; //水平居中
	public const int CENTER_VERTICAL = 16; //垂直居中
	public const int LEFT = 3; //左对齐
	public const int RIGHT = 5; //右对齐
	public const int TOP = 48; //顶部

	// 关键字
	public const string KEYWORDS = "Android App Game Action Arcade CS Counter Strike Gun 3D FPS Shooter Shooting Sniper Weapons Free";

	private const string MY_APP_ID_SJ91 = "DIANJIN_APP_ID_PLACEHOLDER";//山寨版正版云游戏平台平台
	private const string MY_APP_KEY_SJ91 = "DIANJIN_APP_KEY_PLACEHOLDER";//山寨版正版云游戏平台平台
	private string MY_APP_ID = MY_APP_ID_SJ91;//默认山寨版正版云游戏平台
	private string MY_APP_KEY = MY_APP_KEY_SJ91;//默认山寨版正版云游戏平台
	public static bool isShowAds = true;//广告是否激活
	
	public DianJinViewer(){
		if (isShowAds == false) {
			return;
		}//end if
		//创建AdView,开始是隐藏状态,当加载游戏广告后变为显示状态
		using (UnityEngine.AndroidJavaClass cls_DianJinViewer = new UnityEngine.AndroidJavaClass("com.paladin.DianJin.DianJinViewer")) {
			obj_DianJinViewer = cls_DianJinViewer.CallStatic<UnityEngine.AndroidJavaObject>("instance");
		}//endusing
	}//end 构造函数
	
	//创建广告,广告的父view是adLayout,adLayout也要创建
	private static UnityEngine.AndroidJavaObject obj_DianJinViewer;
	
	// must call this before showOfferWall
	// 在第一次使用点金平台授权时,调用此方法进行授权认证,必须在showOfferWall()调用前进行授权认证
	// 0开心011美国-没有这个渠道
	// 1MOSO魔搜美国-没有这个渠道
	// 2JC激创列表X-没有这个渠道
	// 3GT巨天-没有这个渠道	
	// 4ND列表x-没有这个渠道	
	// 5AC应用汇-没有这个渠道	
	// 6GN趣味足球2012-没有这个渠道	
	// 7SW实文网络-没有这个渠道	
	// 8万普尔德-没有这个渠道	
	// 9WM沃蜜通RMM-没有这个渠道	
	// 10SJ91-----------ok	
	// 11CS双酷灵创-没有这个渠道	
	// 12DownjoySDK-没有这个渠道	
	// 13APP508-没有这个渠道	
	// 14GFT37-没有这个渠道	
	// 15SW-没有这个渠道	
	// 16FL凡力科技-没有这个渠道
	
	public void init (int opchannel,int local,bool showDebug){
		try{
			if (isInit == false){
				switch (opchannel) {
				case 10://10SJ91//ok
					MY_APP_ID = MY_APP_ID_SJ91;
					MY_APP_KEY = MY_APP_KEY_SJ91;
					break;
				default:
					MY_APP_ID = MY_APP_ID_SJ91;
					MY_APP_KEY = MY_APP_KEY_SJ91;
					break;
				}//endswitch (opchannel)
				obj_DianJinViewer.Call("init",MY_APP_ID,MY_APP_KEY,showDebug);
				getBalance (showDebug);
				isInit = true;
			}//end if
		}catch(System.Exception e){
			UnityEngine.Debug.LogError("DianJinViewer init fail: " + e);
		}//end try
	}//end init
	
	//在调用此方法之前,必须已调用了init。
	public void showOfferWall (){
		showOfferWall (UnityEngine.Debug.isDebugBuild);
	}//end showOfferWall
	
	/**
	* 展示积分墙
	* @param showDebug 是否显示调试信息
	*/
	public void showOfferWall (bool showDebug){
		if (obj_DianJinViewer != null) {
			obj_DianJinViewer.Call("showOfferWall",showDebug);
		}//end if
	}//end showOfferWall
	
	/**
	* 调用该方法会从触控获取开发者的点数余额
	* <br/>
	* 获取成功后开发者可利用此积分余额展示给用户
	* <br/>
	* 在某时机（如游戏开始前）获取积分信息，有利于给用户更好的体验。
	*/
	public static void getBalance (bool showDebug){
		if (obj_DianJinViewer != null) {
			obj_DianJinViewer.Call("getBalance",showDebug);
		}//end if
	}//end getBalance
	
	/**
	* 开发者可调用该方法消费用户的积分
	* <br/>
	* 点金积分墙中开发者调用该方法进行积分消费
	* <br/>
	* 在消费用户的点金积分前，点金会通过一系列的风控措施审核此次消费的正确性；若真实可用，则在审核通过后会消费用户的点金积分（点金会将此次消费的对账结果返回给开发者）；
	* <br/>
	* 若不可用，则消费会失败。
	* <br/>
	* 开发者应该有能力消费失败进行处理。
	* <br/>
	* 例如开发者在调用消费方法时传入点数为100，而用户实际上只有49个点，此消费会失败，开发者可在消费失败后告知用户积分余额不足导致此次消费失败
	*/
	public static void consume(int point , bool showDebug){
		if (obj_DianJinViewer != null) {
			obj_DianJinViewer.Call("consume",point , showDebug);
		}//end if
	}//end consume	
	
	private bool isInit = false;
	
	public void setupAds (bool adViewEnabled, int align) {
		setupAds (adViewEnabled, align, KEYWORDS, UnityEngine.Debug.isDebugBuild);
	}//end setupAds
	
	public void setupAds (bool adViewEnabled, int align, bool showDebug) {
		setupAds (adViewEnabled, align, KEYWORDS, showDebug);
	}//end setupAds	
	
	public void setupAds (bool adViewEnabled, int align, string keywords, bool showDebug) {
		setupAds (adViewEnabled, align, keywords, 20000, showDebug);
	}//end setupAds	
	
	public void setupAds (bool adViewEnabled, int align, string keywords, int interval, bool showDebug) {
		if (isShowAds == false) {
			return;
		}//end if
		int i_adViewEnabled = 0;
		if (adViewEnabled) 
			i_adViewEnabled = 1;
		
		if (obj_DianJinViewer != null) {
			obj_DianJinViewer.Call("setupAds",i_adViewEnabled, align, keywords, interval, showDebug);
		}//end if
	}//end setupAds	
	
	// 销毁广告
	public void destroyAds (bool showDebug){
		if (isShowAds == false) {
			return;
		}
		if (obj_DianJinViewer != null) {
			obj_DianJinViewer.Call("destroyAds",showDebug);
		}//end if
	}// end destroyAds
	
	// 销毁旧广告
	public void destroyOldAds (bool showDebug){
		if (isShowAds == false) {
			return;
		}
		
		if (obj_DianJinViewer != null) {
			obj_DianJinViewer.Call("destroyOldAds",showDebug);
		}//end if
	}// end destroyOldAds
	
	// 禁用广告
	public void disableAds (bool showDebug){		
		isShowAds = false;
		if (obj_DianJinViewer != null) {
			obj_DianJinViewer.Call ("destroyAds",showDebug);			
		}//end if
	}// end disableAds
	
	/**
	 * destroy!
	 */	
	public void destroy(){
		if (obj_DianJinViewer != null) {
			obj_DianJinViewer.CallStatic("destroy");
		}//end if
	}//end destroy	
}
