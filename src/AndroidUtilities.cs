using UnityEngine;

/// <summary>
/// Android utilities.
/// </summary>
public class AndroidUtilities {
	/// <summary>
	/// 获取手机号码
	/// </summary>
	/// <returns>The phone number.</returns>
	public static string getPhoneNumber(bool debug){		
		using(AndroidJavaClass cls_AndroidUtilities = new AndroidJavaClass("com.paladin.Util.AndroidUtilities"))
		{
			// 获得TelephonyManager对象
			return cls_AndroidUtilities.CallStatic<string>("getPhoneNumber",debug);
		}//endusing
	}//end getPhoneNumber	

	// Get the Android ID. Android ID is a unique UTF-8 string.
	// A 64-bit number (as a hex string) that is randomly generated on the device's first boot 
	// 获取Android ID
	public static string getAndroidID(bool debug){		
		using(AndroidJavaClass cls_AndroidUtilities = new AndroidJavaClass("com.paladin.Util.AndroidUtilities"))
		{	
			return cls_AndroidUtilities.CallStatic<string>("getAndroidID",debug);		
		}//endusing
	}//end getAndroidID	

	//获取当前语言
	public static string getLanguage(bool debug){
		using(AndroidJavaClass cls_AndroidUtilities = new AndroidJavaClass("com.paladin.Util.AndroidUtilities"))
		{
			return cls_AndroidUtilities.CallStatic<string>("getLanguage",debug);
		}//endusing
	}//end getLanguage
}//end class
