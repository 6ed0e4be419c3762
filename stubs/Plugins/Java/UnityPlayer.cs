// Stand-in for the Android side's com.unity3d.player.UnityPlayer (the game's activity, which the Java plugins are
// handed, and UnitySendMessage, through which every Java plugin answers: GameObject.Find(name).SendMessage(method,
// text)), the game's activity com.paladin.Main.MainActivity with the methods the game calls on it (its resources
// and configuration, the Facebook and T store bridges, setPaused), and android.content.res.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly com.paladin.Main.MainActivity currentActivity = com.paladin.Main.MainActivity.instance;

		/// <summary>What the Java side calls to reach a C# object: by the object's name, a method and one string.</summary>
		public static void UnitySendMessage(string objectName, string method, string text)
		{
			Debug.Log("[java] UnitySendMessage(" + objectName + ", " + method + ", \"" + text + "\")");
			UnityEngine.Host.Engine.UnitySendMessage(objectName, method, text);
		}
	}
}

namespace com.paladin.Main
{
	using com.unity3d.player;

	/// <summary>The game's activity (UnityPlayer.currentActivity), as the game and its plugins call it.</summary>
	public class MainActivity
	{
		public static readonly MainActivity instance = new MainActivity();

		public string getPackageName() { return "com.paladin.game"; }

		public android.content.res.Resources getResources() { return new android.content.res.Resources(); }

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

		// The Google IAB listener pauses the activity's billing helper.
		public void setPaused(bool paused) { }

		// The T store billing bridge: a device without the T store answers each request with its failure callback.
		public void initAPLib(string appID, string bpIP, int bpPort) { UnityPlayer.UnitySendMessage("TStoreAndroidManager", "onInitFailed", string.Empty); }
		public void popPurchaseDlgWrapper(string itemID, string pName, string pTid, string pBpinfo) { UnityPlayer.UnitySendMessage("TStoreAndroidManager", "onPurchaseFailed", string.Empty); }
		public void sendItemAuthWrapper(string itemID) { UnityPlayer.UnitySendMessage("TStoreAndroidManager", "onItemAuthFailed", string.Empty); }
		public void sendItemWholeAuthWrapper() { UnityPlayer.UnitySendMessage("TStoreAndroidManager", "onItemWholeAuthFailed", string.Empty); }
		public void sendItemUseWrapper(string itemID) { UnityPlayer.UnitySendMessage("TStoreAndroidManager", "onItemUseFailed", string.Empty); }
	}
}

namespace android.content.res
{
	/// <summary>The activity's resources.</summary>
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
