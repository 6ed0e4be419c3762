// Stand-in for the Unity engine: time, input, application, screen, PlayerPrefs, Resources, Debug and
// device calls. Device calls print what they were asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.Host;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { internal bool isDone; }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		static float levelLoadTime;

		internal static void Reset() { time = deltaTime = realtimeSinceStartup = levelLoadTime = 0; frameCount = 0; timeScale = 1f; }

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void LevelLoaded() { levelLoadTime = time; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touchList = new List<Touch>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<KeyCode> releaseNext = new List<KeyCode>();
		static Touch? endNext;

		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static bool multiTouchEnabled = true;

		internal static void Reset() { touchList.Clear(); held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); endNext = null; }

		/// <summary>Host: touch 0 goes down at a point this frame and ends there the next.</summary>
		public static void Tap(Vector2 position)
		{
			touchList.Clear();
			Touch t = new Touch { position = position, phase = TouchPhase.Began, tapCount = 1 };
			touchList.Add(t);
			t.phase = TouchPhase.Ended;
			endNext = t;
		}

		/// <summary>Host: a key is down this frame and up the next.</summary>
		public static void PressKey(KeyCode key)
		{
			held.Add(key); down.Add(key);
			releaseNext.Add(key);
			Event.Queue(new Event { type = EventType.KeyDown, keyCode = key, character = KeyChar(key) });
		}

		static char KeyChar(KeyCode key)
		{
			string n = key.ToString();
			if (n.Length == 1) return char.ToLowerInvariant(n[0]);
			if (n.StartsWith("Alpha") && n.Length == 6) return n[5];
			if (key == KeyCode.Return) return '\n';
			return '\0';
		}

		internal static void NextFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in releaseNext.ToList()) { if (!held.Contains(k)) continue; held.Remove(k); up.Add(k); releaseNext.Remove(k); }
			touchList.Clear();
			if (endNext != null) { touchList.Add(endNext.Value); endNext = null; }
		}

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static Vector3 mousePosition { get { return touchList.Count > 0 ? (Vector3)touchList[0].position : Vector3.zero; } }
		public static bool GetMouseButton(int button) { return button == 0 && touchList.Count > 0 && touchList[0].phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touchList.Count > 0 && touchList[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touchList.Count > 0 && touchList[0].phase == TouchPhase.Ended; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		static KeyCode KeyFromName(string name)
		{
			string n = name.Replace(" ", "");
			if (n.StartsWith("joystickbutton")) n = "JoystickButton" + n.Substring("joystickbutton".Length);
			return Enum.TryParse(n, true, out KeyCode k) ? k : KeyCode.None;
		}
	}

	/// <summary>The Xperia Play touch pad: none on this device.</summary>
	public static class AndroidInput
	{
		public static bool secondaryTouchEnabled { get { return false; } }
		public static int secondaryTouchWidth { get { return 0; } }
		public static int secondaryTouchHeight { get { return 0; } }
		public static int touchCountSecondary { get { return 0; } }
		public static Touch GetSecondaryTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12 }

	public class Event
	{
		static readonly List<Event> queued = new List<Event>();
		public static Event current;
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;
		public char character;
		public Vector2 mousePosition;
		public void Use() { type = EventType.Used; }

		internal static void Queue(Event e) { queued.Add(e); }

		internal static void BeginGUI() { }

		/// <summary>The OnGUI passes of a frame: queued key events, then a repaint.</summary>
		internal static List<Event> FrameEvents()
		{
			Vector2 mouse = Input.touchCount > 0 ? Input.GetTouch(0).position : Vector2.zero;
			mouse.y = Screen.height - mouse.y;
			List<Event> events = queued.ToList();
			queued.Clear();
			events.Add(new Event { type = EventType.Repaint });
			foreach (Event e in events) e.mousePosition = mouse;
			return events;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static bool isLoadingLevel { get { return false; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static string persistentDataPath { get { return Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)); } }
		public static int targetFrameRate = 30;
		public static bool runInBackground;
		public static int levelCount { get { return Engine.SceneNames.Count; } }

		public static void LoadLevel(string name)
		{
			Debug.Log("Application.LoadLevel(" + name + ")");
			Engine.RequestLoad(name);
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.SceneNames.Count) { Debug.LogError("Level " + index + " couldn't be loaded"); return; }
			LoadLevel(Engine.SceneNames[index]);
		}

		public static void OpenURL(string url) { Console.WriteLine("[device] Application.OpenURL " + url); }

		public static void Quit() { Console.WriteLine("[device] Application.Quit"); }
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static float dpi = 240f;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Stand-in Android device";
		public static string deviceUniqueIdentifier = "0123456789abcdef";
		public static int systemMemorySize = 1024;
		public static int graphicsMemorySize = 256;
		public static string operatingSystem = "Android OS";
	}

	/// <summary>Stored in one file: PLAYERPREFS_FILE, or playerprefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		public static string FilePath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				loadedFrom = FilePath;
				values = new Dictionary<string, string>();
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}

		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }

		static string Get(string key, string prefix)
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith(prefix) ? v.Substring(2) : null;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, "f:"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "s:") ?? defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { LogError(exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		/// <summary>Nothing is drawn: the ray is printed, so what a script shows in the scene view can be read.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Console.WriteLine("[draw] ray from " + start + " along " + dir); }
		public static void DrawRay(Vector3 start, Vector3 dir) { DrawRay(start, dir, Color.white); }
		public static void Break() { }
	}

	/// <summary>Loads text assets from the Resources folder beside the program; art is a blank placeholder.</summary>
	public static class Resources
	{
		public static string Folder
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("RESOURCES_DIR");
				return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env;
			}
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(GameObject)) return null;
			// An untyped load of missing art cannot tell its kind: the fonts of Paladin.Util.ConstParameter lie in
			// Resources/Font, each with its material beside it (name ending in _Mat).
			if (systemTypeInstance == typeof(Object) && path.StartsWith("Font/"))
				systemTypeInstance = path.EndsWith("_Mat") ? typeof(Material) : typeof(Font);
			if (systemTypeInstance == typeof(Material)) return new Material((Shader)null) { name = path };
			if (systemTypeInstance == typeof(Font)) return new Font { name = path };
			if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = path };
			return new Texture2D(1, 1) { name = path };
		}

		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
	}

	public class WWW : IDisposable
	{
		public WWW(string url) { this.url = url; Console.WriteLine("[device] WWW " + url); }
		public string url;
		public bool isDone { get { return true; } }
		public string error { get { return "no network on this device"; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public void Dispose() { }
	}

	public enum iPhoneMovieControlMode { Full = 0, Minimal = 1, CancelOnTouch = 2, Hidden = 3 }

	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
		{
			Console.WriteLine("[device] PlayMovie " + path + " " + controlMode);
		}

		public static void PlayMovie(string path, Color bgColor) { PlayMovie(path, bgColor, iPhoneMovieControlMode.Full); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[device] Vibrate"); }
	}
}
