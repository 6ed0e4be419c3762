/// <summary>
/// Static bridge that sets or cancels a notification alarm on Android. Each call looks up the
/// current Unity activity, creates a new Java NotificationAlarm bound to it and invokes
/// SetNotificationAlarm or CancelNotificationAlarm on it. No state is kept between calls, so
/// setAlarm and cancelAlarm need no instance of this component and may be called in any order. In
/// debug builds every step is logged.
/// </summary>
public class AlarmNotification : UnityEngine.MonoBehaviour
{
	public static void setAlarm(){
		UnityEngine.AndroidJavaClass cls_UnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
		UnityEngine.AndroidJavaObject obj_Activity =  cls_UnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("obj_Activity = " + obj_Activity);
		}
		UnityEngine.AndroidJavaClass cls_NotificationAlarm = new UnityEngine.AndroidJavaClass("com.paladin.ut.NotificationAlarm");
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("NotificationAlarm class = " + cls_NotificationAlarm);
		}		
		UnityEngine.AndroidJavaObject obj_NotificationAlarm = new UnityEngine.AndroidJavaObject("com.paladin.ut.NotificationAlarm", obj_Activity);
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("NotificationAlarm object = " + obj_NotificationAlarm);
		}		
		// The set call goes to this fresh Java object; nothing on the C# side links it to earlier
		// NotificationAlarm objects.
		obj_NotificationAlarm.Call ("SetNotificationAlarm");
        if (UnityEngine.Debug.isDebugBuild) {
        	UnityEngine.Debug.Log("call setAlarm");
        }
	}//end setAlarm

	public static void cancelAlarm(){
		UnityEngine.AndroidJavaClass cls_UnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
		UnityEngine.AndroidJavaObject obj_Activity =  cls_UnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("obj_Activity = " + obj_Activity);
		}
		UnityEngine.AndroidJavaClass cls_NotificationAlarm = new UnityEngine.AndroidJavaClass("com.paladin.ut.NotificationAlarm");
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("NotificationAlarm class = " + cls_NotificationAlarm);
		}		
		UnityEngine.AndroidJavaObject obj_NotificationAlarm = new UnityEngine.AndroidJavaObject("com.paladin.ut.NotificationAlarm", obj_Activity);
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("NotificationAlarm object = " + obj_NotificationAlarm);
		}		
		// Cancelling also uses a new object, so whether it clears an earlier alarm depends on the
		// Java class, not on anything kept here.
		obj_NotificationAlarm.Call ("CancelNotificationAlarm");
        if (UnityEngine.Debug.isDebugBuild) {
        	UnityEngine.Debug.Log("call cancelAlarm");
        }
	}//end cancelAlarm
}
