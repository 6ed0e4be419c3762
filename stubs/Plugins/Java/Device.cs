// Stand-ins for the game's Java device helpers (com.paladin.ut.NotificationAlarm, com.paladin.ut.DataStorage,
// com.paladin.Util.AndroidUtilities) and android.os.Environment with java.io.File, reached through
// AndroidJavaClass/AndroidJavaObject, which logs each call. The device answers as a phone without a SIM card:
// no phone number.
using com.paladin.Main;

namespace com.paladin.ut
{
	public class NotificationAlarm
	{
		public NotificationAlarm(MainActivity activity) { }
		public void SetNotificationAlarm() { }
		public void CancelNotificationAlarm() { }
	}

	public class DataStorage
	{
		public static string getExternalStoragePath() { return "/storage/emulated/0/Android/data/com.paladin.game/files"; }
		public static string getInternalStoragePath(MainActivity activity) { return "/data/data/com.paladin.game/files"; }
	}
}

namespace com.paladin.Util
{
	public class AndroidUtilities
	{
		public static string getPhoneNumber(bool debug) { return string.Empty; }
		public static string getAndroidID(bool debug) { return "9774d56d682e549c"; }
		public static string getLanguage(bool debug) { return "en"; }
	}
}

namespace android.os
{
	public class Environment
	{
		public static java.io.File getExternalStorageDirectory() { return new java.io.File("/storage/emulated/0"); }
	}
}

namespace java.io
{
	public class File
	{
		readonly string path;
		public File(string path) { this.path = path; }
		public string getPath() { return path; }
	}
}
