/*
 * Thin wrapper whose calls all go to methods on the current Unity activity object. The constructor
 * fetches the activity and starts the plugin there, and the boolean queries return the Java result
 * directly. The four Facebook_get methods store the returned string in a public field instead of
 * returning it. Read user_ID, user_Picture_url, user_friend_ID or user_App_friend_ID only after
 * the matching getter has run; before that they hold null.
 */
using UnityEngine;

public class FacebookPlugin
{
	private AndroidJavaObject obj_Activity;
	private AndroidJavaObject obj_FacebookPlugin;
	
	public string user_ID;
	public string user_Picture_url;
	public string user_friend_ID;
	public string user_App_friend_ID;

	public FacebookPlugin ()
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");// java 
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log ("FacebookPlugin() obj_Activity = " + obj_Activity);
		}
		// 调java
		obj_Activity.Call ("LaunchFacebookPlugin");
	}//end FacebookPlugin
	
	public bool doFacebookAction (int action)
	{
		// action goes to the activity as an int, and the bool it returns is handed back unchanged.
		return obj_Activity.Call<bool> ("doFacebookAction", action);
	}//end doFacebookAction

	public bool Facebook_isLoggedIn ()
	{		
		return obj_Activity.Call<bool> ("Facebook_isLoggedIn");
	}//end Facebook_isLoggedIn
	
	public bool Facebook_isActionDone ()
	{		
		return obj_Activity.Call<bool> ("Facebook_isActionDone");
	}//end Facebook_isActionDone


	public void Facebook_getUserID ()
	{
		user_ID = obj_Activity.Call<string> ("Facebook_getUserID");
		if (UnityEngine.Debug.isDebugBuild) {
			
			UnityEngine.Debug.Log ("FacebookPlugin->Facebook_getUserID()=" + user_ID);
		}
	}//end Facebook_getUserID
	
	public void Facebook_getUserPicture ()
	{
		user_Picture_url = obj_Activity.Call<string> ("Facebook_getUserPicture");
		if (UnityEngine.Debug.isDebugBuild) {
			
			UnityEngine.Debug.Log ("FacebookPlugin->Facebook_getUserPicture()=" + user_Picture_url);
		}
	}//end Facebook_getUserPicture
	
	public void Facebook_getFriendID ()
	{
		user_friend_ID = obj_Activity.Call<string> ("Facebook_getFriendID");
		if (UnityEngine.Debug.isDebugBuild) {
			
			UnityEngine.Debug.Log ("FacebookPlugin->Facebook_getFriendID()=" + user_friend_ID);
		}
	}//end Facebook_getFriendID
	
	public void Facebook_getAppFriendID ()
	{
		user_App_friend_ID = obj_Activity.Call<string> ("Facebook_getAppFriendID");
		if (UnityEngine.Debug.isDebugBuild) {
			
			UnityEngine.Debug.Log ("FacebookPlugin->Facebook_getAppFriendID()=" + user_App_friend_ID);
		}
	}//end Facebook_getAppFriendID

	public void DestoryFacebookPlugin ()
	{
		
		// The call name must match the activity method exactly, including its spelling.
		obj_Activity.Call ("DestoryFacebookPlugin");
	}//end DestoryFacebookPlugin

}
