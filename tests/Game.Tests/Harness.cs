/*
 * Base class for the scene tests. Each test gets its own preferences file through
 * PLAYERPREFS_FILE, reset static game state with the first campaign level chosen, and a captured
 * console. Start and Run forward to the host, and Run fails the test on any command the host
 * rejects. Dispose restores the console and deletes the preferences file. Parallel runs are off
 * for the assembly because this state is static.
 */
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Starts a scene as the Player does, with fresh PlayerPrefs and the game's static state reset (the campaign's first level chosen); captures the log.</summary>
	public abstract class SceneTest : IDisposable
	{
		readonly StringWriter log = new StringWriter();
		readonly TextWriter console = Console.Out;
		readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

		protected SceneTest()
		{
			// The path is new for each test, so every test starts with no saved preferences.
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
			ConstInstance.instance = null;
			ConstInstance.isFadeLoadingLevel = false;
			ConstInstance.beforeSceneName = string.Empty;
			ConstInstance.gameMode = GameMode.Campaign;
			ConstInstance.mainLevelSelectIndex = new int[3];
			ConstInstance.mainLevelIndex = 0;
			ConstInstance.useVELNENO_IAP = false;
			ConstInstance.buildLocal = Local.en_US;
			SuggestItemHandler.setDisplayMode(true);
			Console.SetOut(log);
		}

		protected string Log { get { return log.ToString(); } }

		protected void Start(string scene) { Host.Start(scene); }

		protected void Run(params string[] commands) { foreach (string c in commands) Assert.True(Host.Run(c), c); }

		protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

		public void Dispose()
		{
			Console.SetOut(console);
			File.Delete(prefs);
		}
	}
}
