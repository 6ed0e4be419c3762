// Stand-ins for the game's Java offer-wall classes (com.paladin.DianJin.DianJinViewer, com.paladin.TNK.TNKViewer,
// com.paladin.Yijifen.YijifenViewer, com.paladin.Smaad.SmaadFacade, com.paladin.AppBrain.AppBrainFacade),
// reached through AndroidJavaObject, which logs each call. A device without these services shows no wall or
// banner; a points query or a spend is answered through the manager's failure callback (UnitySendMessage),
// except TNK's points query, which answers nothing: its manager has no failure callback for it.
using com.paladin.Main;
using com.unity3d.player;

namespace com.paladin.DianJin
{
	public class DianJinViewer
	{
		static readonly DianJinViewer theInstance = new DianJinViewer();

		public static DianJinViewer instance() { return theInstance; }
		public static void destroy() { }
		public void init(string appId, string appKey, bool showDebug) { }
		public void showOfferWall(bool showDebug) { }
		public void getBalance(bool showDebug) { UnityPlayer.UnitySendMessage("DianJinAndroidManager", "getUpdatePointsFailed", "offer wall unavailable"); }
		public void consume(int point, bool showDebug) { UnityPlayer.UnitySendMessage("DianJinAndroidManager", "getSpendPointsResponseFailed", "offer wall unavailable"); }
		public void setupAds(int adViewEnabled, int align, string keywords, int interval, bool showDebug) { }
		public void destroyAds(bool showDebug) { }
		public void destroyOldAds(bool showDebug) { }
	}
}

namespace com.paladin.TNK
{
	public class TNKViewer
	{
		static readonly TNKViewer theInstance = new TNKViewer();

		public static TNKViewer instance() { return theInstance; }
		public static void destroy() { }
		public void init(string appId, string appKey, bool showDebug) { }
		public void showOfferWall(bool showDebug) { }
		public void getBalance(bool showDebug) { }
		public void consume(int point, bool showDebug) { UnityPlayer.UnitySendMessage("TNKAndroidManager", "getSpendPointsResponseFailed", "offer wall unavailable"); }
		public void initAdvertiser() { }
		public void actionCompleted() { }
	}
}

namespace com.paladin.Yijifen
{
	public class YijifenViewer
	{
		static readonly YijifenViewer theInstance = new YijifenViewer();

		public static YijifenViewer instance() { return theInstance; }
		public void init(string appId, string appKey, bool showDebug) { }
		public void showOfferWall(bool showDebug) { }
		public void getBalance(bool showDebug) { UnityPlayer.UnitySendMessage("YijifenAndroidManager", "getUpdatePointsFailed", "offer wall unavailable"); }
		public void consume(int point, bool showDebug) { UnityPlayer.UnitySendMessage("YijifenAndroidManager", "getSpendPointsResponseFailed", "offer wall unavailable"); }
		public void destroy() { }
	}
}

namespace com.paladin.Smaad
{
	public class SmaadFacade
	{
		public static void showOfferWall(string adId) { }
	}
}

namespace com.paladin.AppBrain
{
	public class AppBrainFacade
	{
		public AppBrainFacade(MainActivity activity) { }
		/// <summary>No remote settings reach this device: the default is the answer.</summary>
		public string getSettings(string key, string defaultValue) { return defaultValue; }
		public void maybeShowInterstitial() { }
		public void showInterstitial() { }
		public void showOfferWall() { }
	}
}
