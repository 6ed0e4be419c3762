// Stand-ins for the game's Java banner classes (com.paladin.Admob.AdMobViewer, com.paladin.Adwo.AdwoViewer,
// com.paladin.Umeng.UmengViewer), reached through AndroidJavaObject, which logs each call. A device without the
// ad services shows nothing: each call is taken and no banner appears.
using com.paladin.Main;

namespace com.paladin.Admob
{
	public class AdMobViewer
	{
		public AdMobViewer(MainActivity activity, string bannerUnitId, bool showDebug) { }
		public void setupAds(int adViewEnabled, int align, string keywords, bool showDebug) { }
		public void destroyAds(bool showDebug) { }
		public void destroyOldAds(bool showDebug) { }
	}
}

namespace com.paladin.Adwo
{
	public class AdwoViewer
	{
		public AdwoViewer(MainActivity activity, string bannerUnitId, bool showDebug) { }
		public void setupAds(int adViewEnabled, int align, string keywords, bool showDebug) { }
		public void destroyAds(bool showDebug) { }
		public void destroyOldAds(bool showDebug) { }
	}
}

namespace com.paladin.Umeng
{
	public class UmengViewer
	{
		public UmengViewer(MainActivity activity, string clientId, string slotId, bool showDebug) { }
		public void setupAds(int adViewEnabled, int align, string keywords, bool showDebug) { }
		public void destroyAds(bool showDebug) { }
		public void destroyOldAds(bool showDebug) { }
		public void showExchange(bool showDebug) { }
	}
}
