// Stand-in for the Android side's com.unity3d.player.UnityPlayer: the activity the Java plugins are handed (with
// the methods the game calls on it: its resources and configuration, the Facebook and T store bridges), and
// UnitySendMessage, through which every Java plugin answers (GameObject.Find(name).SendMessage(method, text)).
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly Activity currentActivity = new Activity();

		/// <summary>What the Java side calls to reach a C# object: by the object's name, a method and one string.</summary>
		public static void UnitySendMessage(string objectName, string method, string text)
		{
			Debug.Log("[java] UnitySendMessage(" + objectName + ", " + method + ", \"" + text + "\")");
			UnityEngine.Host.Engine.UnitySendMessage(objectName, method, text);
		}

		/// <summary>The device's activity: its configuration and resources, as the plugins read them.</summary>
		public class Activity
		{
			public string getPackageName() { return "com.paladin.game"; }

			public Resources getResources() { return new Resources(); }

			// The Facebook bridge: this device has no Facebook app, so nobody is logged in and no action is done.
			public void LaunchFacebookPlugin() { }
			public bool doFacebookAction(int action) { return false; }
			public bool Facebook_isLoggedIn() { return false; }
			public bool Facebook_isActionDone() { return false; }
			public string Facebook_getUserID() { return string.Empty; }
			public string Facebook_getUserPicture() { return string.Empty; }
			public string Facebook_getFriendID() { return string.Empty; }
			public string Facebook_getAppFriendID() { return string.Empty; }
			public void DestoryFacebookPlugin() { }

			// The T store billing bridge: a device without the T store answers each request with its failure callback.
			public void initAPLib(string appID, string bpIP, int bpPort) { UnitySendMessage("TStoreAndroidManager", "onInitFailed", string.Empty); }
			public void popPurchaseDlgWrapper(string itemID, string pName, string pTid, string pBpinfo) { UnitySendMessage("TStoreAndroidManager", "onPurchaseFailed", string.Empty); }
			public void sendItemAuthWrapper(string itemID) { UnitySendMessage("TStoreAndroidManager", "onItemAuthFailed", string.Empty); }
			public void sendItemWholeAuthWrapper() { UnitySendMessage("TStoreAndroidManager", "onItemWholeAuthFailed", string.Empty); }
			public void sendItemUseWrapper(string itemID) { UnitySendMessage("TStoreAndroidManager", "onItemUseFailed", string.Empty); }
		}

		/// <summary>android.content.res.Resources.</summary>
		public class Resources
		{
			public Configuration getConfiguration() { return new Configuration(); }
		}

		/// <summary>android.content.res.Configuration of a phone without a slide-out keypad.</summary>
		public class Configuration
		{
			public const int NAVIGATION_NONAV = 1;
			public const int HARDKEYBOARDHIDDEN_YES = 2;
			public const int NAVIGATIONHIDDEN_YES = 2;

			public int navigation = NAVIGATION_NONAV;
			public int hardKeyboardHidden = HARDKEYBOARDHIDDEN_YES;
			public int navigationHidden = NAVIGATIONHIDDEN_YES;
		}
	}
}
