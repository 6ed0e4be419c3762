// Stand-in for the Unity engine: the player loop that a device runs (lifecycle messages, coroutines,
// deferred destroy, scene loading). The host (Player) builds scenes and drives frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Host
{
	public static class Engine
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly HashSet<Behaviour> awoken = new HashSet<Behaviour>();
		static readonly HashSet<Behaviour> live = new HashSet<Behaviour>();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Scheduled> scheduled = new List<Scheduled>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static int loading;
		static string pendingLevel;

		static Engine()
		{
			// Mono's runtime carries Mono.Security.ASN1, which game code finds by name alone.
			AppDomain.CurrentDomain.TypeResolve += (sender, args) =>
				args.Name == "Mono.Security.ASN1" ? typeof(Mono.Security.ASN1).Assembly : null;
		}

		/// <summary>Builds the named scene (root objects and components); false when there is no such scene.</summary>
		public static Func<string, bool> SceneBuilder;

		/// <summary>The scene names in build order, for Application.loadedLevel.</summary>
		public static List<string> SceneNames = new List<string>();

		/// <summary>Frame step in seconds of unscaled time.</summary>
		public static float FrameStep = 1f / 30f;

		/// <summary>Clears every object and the clock, for a fresh start (tests).</summary>
		public static void Reset()
		{
			// The objects of the previous start are gone: disabled (unsubscribing their static events) and null to ==.
			foreach (Behaviour b in live.ToList()) Send(b, "OnDisable");
			foreach (GameObject g in gameObjects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			gameObjects.Clear(); awoken.Clear(); live.Clear(); started.Clear(); routines.Clear();
			scheduled.Clear(); pendingDestroy.Clear(); loading = 0; pendingLevel = null;
			Time.Reset(); Input.Reset(); Application.loadedLevelName = ""; Application.loadedLevel = -1;
		}

		/// <summary>What OnGUI drew in the last frame's repaint pass (labels, textures, text fields).</summary>
		public static IEnumerable<string> GUIDrawn() { return GUI.drawn.ToList(); }

		public static IEnumerable<GameObject> AllGameObjects() { return gameObjects.Where(g => !g.destroyed).ToList(); }

		internal static void Register(GameObject go) { gameObjects.Add(go); }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				// Engine classes go by their short name too, as in AddComponent("GUIText").
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- lifecycle ----

		/// <summary>While loading, Awake and OnEnable wait until the scene is complete, as in a scene load.</summary>
		public static void BeginLoad() { loading++; }

		public static void EndLoad()
		{
			if (--loading > 0) return;
			foreach (GameObject go in AllGameObjects())
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Wake(b);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null) { Debug.LogError("AddComponent with an unknown type"); return null; }
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (loading == 0 && c is Behaviour b) Wake(b);
			return c;
		}

		internal static bool IsLive(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		internal static List<Behaviour> LiveBehaviours(GameObject go)
		{
			return go.transform.SelfAndDescendants().SelectMany(g => g.components.OfType<Behaviour>()).Where(IsLive).ToList();
		}

		internal static void ActiveChanged(GameObject go, List<Behaviour> before)
		{
			if (loading > 0) return;
			foreach (Behaviour b in go.transform.SelfAndDescendants().SelectMany(g => g.components.OfType<Behaviour>()).ToList())
			{
				bool was = before.Contains(b);
				if (IsLive(b) && !was) Wake(b);
				else if (!IsLive(b) && was) Sleep(b, true);
			}
		}

		internal static void LiveChanged(Behaviour b, bool wasLive)
		{
			if (loading > 0) return;
			if (IsLive(b) && !wasLive) Wake(b);
			else if (!IsLive(b) && wasLive) Sleep(b, false);
		}

		static void Wake(Behaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (awoken.Add(b)) Send(b, "Awake");
			if (IsLive(b) && live.Add(b)) Send(b, "OnEnable");
		}

		static void Sleep(Behaviour b, bool deactivated)
		{
			if (live.Remove(b)) Send(b, "OnDisable");
			if (deactivated) routines.RemoveAll(r => r.owner == b);
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToArray();
				m = ms.FirstOrDefault(x => x.GetParameters().Length == argCount) ?? ms.FirstOrDefault(x => x.GetParameters().Length <= 1);
			}
			methodCache[key] = m;
			return m;
		}

		/// <summary>Calls a method by name as the engine does (coroutine when it returns IEnumerator).</summary>
		internal static object Invoke(Behaviour b, string name, object arg, out bool found)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1);
			found = m != null;
			if (m == null) return null;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { Coerce(arg, m.GetParameters()[0].ParameterType) };
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
				if (RethrowErrors) throw e.InnerException;
				return null;
			}
			catch (ArgumentException e)
			{
				// A value that the method's parameter can't take: the call is logged and skipped.
				Debug.LogError("Failed to call " + b.GetType().Name + "." + name + " with " + arg + ": " + e.Message);
				if (RethrowErrors) throw;
				return null;
			}
		}

		/// <summary>When set (tests), an exception in a script stops the frame instead of being logged only.</summary>
		public static bool RethrowErrors;

		static object Coerce(object arg, Type type)
		{
			if (arg == null || type.IsInstanceOfType(arg)) return arg;
			if (type.IsEnum) return Enum.ToObject(type, arg);
			try { return Convert.ChangeType(arg, type); } catch { return arg; }
		}

		static void Send(Behaviour b, string name, object arg = null)
		{
			if (!(b is MonoBehaviour mb)) return;
			object result = Invoke(b, name, arg, out bool found);
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
		}

		internal static bool Deliver(GameObject go, string methodName, object value)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed) continue;
				object result = Invoke(mb, methodName, value, out bool found);
				received |= found;
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			return received;
		}

		// ---- coroutines and Invoke ----

		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator first;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waitingFor;
			public float resumeAt;
			public int lastFrame = -1;
			public Coroutine handle;
		}

		class Scheduled { public MonoBehaviour owner; public string method; public float at; public float repeat; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
		{
			Coroutine handle = new Coroutine();
			if (routine == null) { handle.isDone = true; return handle; }
			Routine r = new Routine { owner = owner, name = name, first = routine, handle = handle };
			r.stack.Push(routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				handle.isDone = true;
				return handle;
			}
			routines.Add(r);
			Step(r);
			return handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (name == null || r.name == name)).ToList()) Finish(r);
		}

		internal static void StopCoroutine(MonoBehaviour owner, object routine)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (r.first == routine || r.handle == routine)).ToList()) Finish(r);
		}

		static void Finish(Routine r) { routines.Remove(r); r.handle.isDone = true; }

		static bool Ready(Routine r)
		{
			object w = r.waitingFor;
			if (w is WaitForSeconds wait) return Time.time >= r.resumeAt - 1e-5f && wait != null;
			if (w is Coroutine c) return c.isDone;
			if (w is WWW www) return www.isDone;
			// Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes
			// in the next frame's coroutine pass, unlike Unity, where WaitForEndOfFrame resumes at
			// the end of the same frame.
			return r.lastFrame < Time.frameCount;
		}

		static void Step(Routine r)
		{
			if (!routines.Contains(r)) return;
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); return; }
			if (!Ready(r)) return;
			r.waitingFor = null;
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + r.owner.GetType().Name + "\n" + e.StackTrace);
					Finish(r);
					if (RethrowErrors) throw;
					return;
				}
				if (!routines.Contains(r)) return;
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { Finish(r); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.waitingFor = y;
				r.lastFrame = Time.frameCount;
				if (y is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat)
		{
			scheduled.Add(new Scheduled { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			scheduled.RemoveAll(s => s.owner == owner && (method == null || s.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return scheduled.Any(s => s.owner == owner && s.method == method);
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				go.transform.parent = null;
				foreach (GameObject g in go.transform.SelfAndDescendants().Reverse().ToList())
				{
					foreach (Component c in g.components.ToList()) DestroyComponent(c);
					g.destroyed = true; g.transform.destroyed = true;
					gameObjects.Remove(g);
				}
			}
			else if (obj is Component c) DestroyComponent(c);
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed || c is Transform) return;
			if (c is Behaviour b)
			{
				if (live.Remove(b)) Send(b, "OnDisable");
				if (awoken.Contains(b)) Send(b, "OnDestroy");
				awoken.Remove(b); started.Remove(b);
				routines.RemoveAll(r => r.owner == b);
				scheduled.RemoveAll(s => s.owner == b);
			}
			c.destroyed = true;
			c.owner.components.Remove(c);
		}

		// ---- frames ----

		static List<Behaviour> LiveList()
		{
			return AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>().ToList()).Where(IsLive).ToList();
		}

		static void Broadcast(string message, object arg = null)
		{
			foreach (Behaviour b in LiveList()) if (IsLive(b)) Send(b, message, arg);
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			Time.Advance(FrameStep);
			foreach (Behaviour b in LiveList())
				if (IsLive(b) && !DueToDestroy(b) && started.Add(b)) Send(b, "Start");
			// No FixedUpdate is ever sent in this stub, unlike Unity, which calls it on its fixed
			// timestep before Update.
			Broadcast("Update");
			foreach (Scheduled s in scheduled.Where(s => Time.time >= s.at).ToList())
			{
				if (s.repeat >= 0) s.at += Math.Max(s.repeat, FrameStep); else scheduled.Remove(s);
				if (!s.owner.destroyed) Invoke(s.owner, s.method, null, out bool _);
			}
			foreach (Routine r in routines.ToList()) Step(r);
			Broadcast("LateUpdate");
			Event.BeginGUI();
			foreach (Event e in Event.FrameEvents())
			{
				Event.current = e;
				Broadcast("OnGUI");
			}
			EndOfFrame();
			Input.NextFrame();
		}

		/// <summary>A component destroyed (or on an object destroyed) before its first frame gets no Start, as in Unity.</summary>
		static bool DueToDestroy(Behaviour b)
		{
			return pendingDestroy.Any(d => Time.time >= d.Value && (ReferenceEquals(d.Key, b) || (d.Key is GameObject go && b.transform.IsChildOf(go.transform))));
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in pendingDestroy.Where(d => Time.time >= d.Value).ToList())
			{
				pendingDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadNow(level);
			}
		}

		internal static void RequestLoad(string name) { pendingLevel = name; }

		/// <summary>Destroys all but DontDestroyOnLoad objects, builds the named scene and sends OnLevelWasLoaded.</summary>
		public static bool LoadNow(string name)
		{
			if (SceneBuilder == null) { Debug.LogError("No scene builder"); return false; }
			foreach (GameObject go in AllGameObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList()) DestroyNow(go);
			BeginLoad();
			bool built;
			try { built = SceneBuilder(name); }
			finally { EndLoad(); }
			if (!built)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			Application.loadedLevelName = name;
			Application.loadedLevel = SceneNames.IndexOf(name);
			Time.LevelLoaded();
			Broadcast("OnLevelWasLoaded", Application.loadedLevel);
			return true;
		}

		/// <summary>OnApplicationPause to every MonoBehaviour, as the device does.</summary>
		public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

		/// <summary>What the Android side's UnitySendMessage does.</summary>
		public static void UnitySendMessage(string objectName, string method, string text)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) { Debug.LogError("UnitySendMessage: object " + objectName + " not found!"); return; }
			go.SendMessage(method, text ?? "");
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", AnyInstance).Invoke(original, null);
				// The copy keeps the original's name in this stub, while Unity's Instantiate
				// appends "(Clone)" to the name of any object it copies.
				copy.name = original.name;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject cloneRoot = CloneTree(go, null, map);
			cloneRoot.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (!(pair.Value is Component c) || c is Transform) continue;
				// Only fields that hold an Object directly are redirected to the copy; references
				// inside arrays or lists still point into the original hierarchy, unlike Unity's
				// Instantiate, which redirects those too.
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
			}
			foreach (Behaviour b in cloneRoot.transform.SelfAndDescendants().SelectMany(g => g.components.OfType<Behaviour>()).ToList()) Wake(b);
			return original is GameObject ? cloneRoot : map[original];
		}

		static GameObject CloneTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			BeginLoad();
			GameObject copy = new GameObject(go.name) { tag = go.tag, layer = go.layer };
			map[go] = copy; map[go.transform] = copy.transform;
			copy.transform.position = go.transform.position; copy.transform.rotation = go.transform.rotation; copy.transform.localScale = go.transform.localScale;
			copy.transform.parent = parent;
			if (!go.activeSelf) copy.SetActive(false);
			foreach (Component c in go.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and non-serialized ones included,
				// unlike Unity's Instantiate, which copies only serialized fields and leaves the
				// others at their defaults.
				Component cc = (Component)typeof(object).GetMethod("MemberwiseClone", AnyInstance).Invoke(c, null);
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in go.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
			loading--;
			return copy;
		}
	}
}
