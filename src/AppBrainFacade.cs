/// <summary>
/// Static bridge to a Java AppBrainFacade plugin. The static constructor creates one plugin object
/// bound to the current activity before any member is first used, and every method forwards a
/// single call to that shared object. If that constructor throws, for example when not running on
/// Android, every later use of the class throws a TypeInitializationException.
/// </summary>
public class AppBrainFacade {    
    private static UnityEngine.AndroidJavaObject _plugin;

    //静态加载class时初始化插件
    static AppBrainFacade() {
    	UnityEngine.AndroidJavaClass cls_UnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
		UnityEngine.AndroidJavaObject obj_Activity =  cls_UnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
		if (UnityEngine.Debug.isDebugBuild) {
        	UnityEngine.Debug.Log("AppBrainFacade obj_Activity = " + obj_Activity);
        }
		UnityEngine.AndroidJavaClass cls_AppBrainFacade = new UnityEngine.AndroidJavaClass("com.paladin.AppBrain.AppBrainFacade");
		if (UnityEngine.Debug.isDebugBuild) {
        	UnityEngine.Debug.Log("AppBrainFacade _pluginClass = " + cls_AppBrainFacade);
        }		
		_plugin = new UnityEngine.AndroidJavaObject("com.paladin.AppBrain.AppBrainFacade", obj_Activity);
		if (UnityEngine.Debug.isDebugBuild) {
        	UnityEngine.Debug.Log("AppBrainFacade _plugin = " + _plugin);
        }        
    }//end 静态构造函数
    	
	/// <summary>
	/// Gets the settings.
	/// </summary>
	/// <returns>
	/// The settings.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='defaultValue'>
	/// Default value.
	/// </param>
	public static string getSettings (string key, string defaultValue) {
        // defaultValue is handed to the Java side along with key; this method adds no fallback of
        // its own.
        return _plugin.Call<string>("getSettings", key, defaultValue);
    }//end getSettings

    public static void maybeShowInterstitial() {
        _plugin.Call("maybeShowInterstitial");
    }//end maybeShowInterstitial

    public static void showInterstitial() {
        _plugin.Call("showInterstitial");
    }//end showInterstitial

    public static void showOfferWall() {
        _plugin.Call("showOfferWall");
    }//end showOfferWall
}
