// Stand-in for Prime31's Google Play Game Services plugin (Prime31.PlayGameServices, GPGManager, the GPG* types)
// and the sample listener GPGSEventListener that the game extends. Each call is logged and answered as a
// device that is not signed in answers, through the Java side's callback to the GPGManager object:
// authentication failed, snapshot load/save and score load failed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Host;

namespace Prime31
{
	/// <summary>
	/// ~~~ unused
	/// </summary>
	public enum GPGLeaderboardTimeScope { Unknown = -1, AllTime = 2, Week = 1, Today = 0 }

	public enum GPGSnapshotConflictPolicy { MANUAL, LONGEST_PLAYTIME, LAST_KNOWN_GOOD, MOST_RECENTLY_MODIFIED }

	public class GPGSnapshotMetadata
	{
		public string name;
	}

	public class GPGSnapshot
	{
		public GPGSnapshotMetadata metadata = new GPGSnapshotMetadata();
		public bool hasDataAvailable;
		public byte[] snapshotData;
	}

	/// <summary>
	/// GPGScore carries no fields in this stub, unlike the plugin's class, which holds the data of
	/// a loaded score.
	/// </summary>
	public class GPGScore
	{
	}

	public static class PlayGameServices
	{
		const string NotSignedIn = "not signed in";

		public static bool debugLog = false;

		/// <summary>The Java side's answer: UnitySendMessage to the manager's object, which the plugin creates on first use.</summary>
		static void Send(string method, string text)
		{
			AbstractManager.initialize(typeof(GPGManager));
			Engine.UnitySendMessage("Prime31.GPGManager", method, text);
		}

		static void Log(string call) { Debug.Log("[PlayGameServices] " + call); }

		public static void authenticate()
		{
			Log("authenticate()");
			Send("authenticationFailed", NotSignedIn);
		}

		public static bool isSignedIn()
		{
			Log("isSignedIn() = false");
			return false;
		}

		public static void loadSnapshot(string name)
		{
			Log("loadSnapshot(" + name + ")");
			Send("loadSnapshotFailed", NotSignedIn);
		}

		public static void saveSnapshot(string name, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy policy)
		{
			Log("saveSnapshot(" + name + ", " + createIfMissing + ", " + (data == null ? 0 : data.Length) + " bytes, " + description + ", " + policy + ")");
			Send("saveSnapshotFailed", NotSignedIn);
		}

		/// <summary>
		/// deleteSnapshot only logs in this stub and sends no callback, while the plugin deletes
		/// the named snapshot through the Java side.
		/// </summary>
		public static void deleteSnapshot(string name) { Log("deleteSnapshot(" + name + ")"); }

		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			Log("loadScoresForLeaderboard(" + leaderboardId + ", " + timeScope + ", " + isSocial + ", " + personalWindow + ")");
			Send("loadScoresFailed", leaderboardId + "|" + NotSignedIn);
		}
	}

	/// <summary>Receives the Java side's callbacks by name and raises the static events.</summary>
	public class GPGManager : AbstractManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action licenseCheckFailedEvent;
		public static event Action<string> profileImageLoadedAtPathEvent;
		public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static event Action<string> loadSnapshotFailedEvent;
		public static event Action saveSnapshotSucceededEvent;
		public static event Action<string> saveSnapshotFailedEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action<GPGScore> loadCurrentPlayerLeaderboardScoreSucceededEvent;
		public static event Action<string, string> loadCurrentPlayerLeaderboardScoreFailedEvent;

		void Awake()
		{
			gameObject.name = GetType().ToString();
			DontDestroyOnLoad(this);
		}

		/// <summary>
		/// Only four failure callbacks have a handler in this stub, so no success event, license
		/// check or achievement or score-submit event is ever raised, unlike the plugin's manager,
		/// which raises each of its events from the matching Java callback.
		/// </summary>
		public void authenticationFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }

		public void loadSnapshotFailed(string error) { if (loadSnapshotFailedEvent != null) loadSnapshotFailedEvent(error); }

		public void saveSnapshotFailed(string error) { if (saveSnapshotFailedEvent != null) saveSnapshotFailedEvent(error); }

		/// <summary>"leaderboardId|error".</summary>
		public void loadScoresFailed(string text)
		{
			string[] parts = text.Split('|');
			if (loadScoresFailedEvent != null) loadScoresFailedEvent(parts[0], parts.Length > 1 ? parts[1] : string.Empty);
		}
	}

	/// <summary>
	/// The plugin's sample listener, as the game extends it: logs each event of GPGManager while enabled; the
	/// sign-in, cloud-save and score calls are virtual for a subclass to fill in.
	/// </summary>
	public class GPGSEventListener : MonoBehaviour
	{
		public virtual void Awake() { }

		void OnEnable()
		{
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent += authenticationFailedEvent;
			GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
			GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
			GPGManager.loadSnapshotSucceededEvent += loadSnapshotSucceededEvent;
			GPGManager.loadSnapshotFailedEvent += loadSnapshotFailedEvent;
			GPGManager.saveSnapshotSucceededEvent += saveSnapshotSucceededEvent;
			GPGManager.saveSnapshotFailedEvent += saveSnapshotFailedEvent;
			GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
			GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
			GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
			GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
			GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
			GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
			GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += loadCurrentPlayerLeaderboardScoreSucceededEvent;
			GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent += loadCurrentPlayerLeaderboardScoreFailedEvent;
		}

		void OnDisable()
		{
			GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
			GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
			GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;
			GPGManager.loadSnapshotSucceededEvent -= loadSnapshotSucceededEvent;
			GPGManager.loadSnapshotFailedEvent -= loadSnapshotFailedEvent;
			GPGManager.saveSnapshotSucceededEvent -= saveSnapshotSucceededEvent;
			GPGManager.saveSnapshotFailedEvent -= saveSnapshotFailedEvent;
			GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
			GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
			GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
			GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
			GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
			GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
			GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent -= loadCurrentPlayerLeaderboardScoreSucceededEvent;
			GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent -= loadCurrentPlayerLeaderboardScoreFailedEvent;
		}

		public virtual IEnumerator authenticate() { yield break; }
		public virtual IEnumerator checkGameSaveData(string key) { yield break; }
		public virtual IEnumerator doGameSaveData(string key, string desc, string value) { yield break; }
		public virtual IEnumerator clearAllGameSaveData() { yield break; }
		public virtual string stateDataForKey(string key) { return null; }
		public virtual IEnumerator loadScores(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow) { yield break; }

		public virtual void authenticationSucceededEvent(string param) { Debug.Log("authenticationSucceededEvent: " + param); }
		public virtual void authenticationFailedEvent(string error) { Debug.Log("authenticationFailedEvent: " + error); }
		public virtual void licenseCheckFailedEvent() { Debug.Log("licenseCheckFailedEvent"); }
		public virtual void profileImageLoadedAtPathEvent(string path) { Debug.Log("profileImageLoadedAtPathEvent: " + path); }
		public virtual void loadSnapshotSucceededEvent(GPGSnapshot snapshot) { Debug.Log("loadSnapshotSucceededEvent: " + snapshot.metadata.name); }
		public virtual void loadSnapshotFailedEvent(string error) { Debug.Log("loadSnapshotFailedEvent: " + error); }
		public virtual void saveSnapshotSucceededEvent() { Debug.Log("saveSnapshotSucceededEvent"); }
		public virtual void saveSnapshotFailedEvent(string error) { Debug.Log("saveSnapshotFailedEvent: " + error); }
		public virtual void unlockAchievementFailedEvent(string achievementId, string error) { Debug.Log("unlockAchievementFailedEvent: " + achievementId + ", " + error); }
		public virtual void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked) { Debug.Log("unlockAchievementSucceededEvent: " + achievementId + ", " + newlyUnlocked); }
		public virtual void submitScoreFailedEvent(string leaderboardId, string error) { Debug.Log("submitScoreFailedEvent: " + leaderboardId + ", " + error); }
		public virtual void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport) { Debug.Log("submitScoreSucceededEvent: " + leaderboardId); }
		public virtual void loadScoresFailedEvent(string leaderboardId, string error) { Debug.Log("loadScoresFailedEvent: " + leaderboardId + ", " + error); }
		public virtual void loadScoresSucceededEvent(List<GPGScore> scores) { Debug.Log("loadScoresSucceededEvent: " + scores.Count); }
		public virtual void loadCurrentPlayerLeaderboardScoreSucceededEvent(GPGScore score) { Debug.Log("loadCurrentPlayerLeaderboardScoreSucceededEvent"); }
		public virtual void loadCurrentPlayerLeaderboardScoreFailedEvent(string leaderboardId, string error) { Debug.Log("loadCurrentPlayerLeaderboardScoreFailedEvent: " + leaderboardId + ", " + error); }
	}
}
