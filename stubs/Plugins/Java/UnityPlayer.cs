// Stand-in for the Android side's com.unity3d.player.UnityPlayer: the activity the Java plugins are handed.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly Activity currentActivity = new Activity();

		/// <summary>The device's activity: its configuration and resources, as the plugins read them.</summary>
		public class Activity
		{
			public string getPackageName() { return "com.paladin.game"; }
		}
	}
}
