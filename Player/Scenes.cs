using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	/// <summary>Marks a method of Scenes that builds the scene of that name; order is its build index.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class SceneAttribute : Attribute
	{
		public readonly string Name;
		public readonly int Order;
		public SceneAttribute(string name, int order) { Name = name; Order = order; }
	}

	/// <summary>
	/// The scenes, each a short table of root objects and components. Inspector fields that hold a GameObject,
	/// GUITexture, GUIText, Texture or an array of them are filled as the editor fills them: a child object
	/// named after the field, each GUITexture in a screen cell of its own.
	/// </summary>
	public static partial class Scenes
	{
		static Dictionary<string, MethodInfo> table;
		static int nextCell;

		static Dictionary<string, MethodInfo> Table
		{
			get
			{
				return table ?? (table = typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
					.Where(m => m.GetCustomAttribute<SceneAttribute>() != null)
					.ToDictionary(m => m.GetCustomAttribute<SceneAttribute>().Name));
			}
		}

		public static List<string> Names
		{
			get { return Table.OrderBy(kv => kv.Value.GetCustomAttribute<SceneAttribute>().Order).Select(kv => kv.Key).ToList(); }
		}

		public static bool Build(string name)
		{
			if (!Table.TryGetValue(name, out MethodInfo m)) return false;
			nextCell = 0;
			m.Invoke(null, null);
			return true;
		}

		// ---- helpers for the tables ----

		static GameObject Root(string name) { return new GameObject(name); }

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

		/// <summary>A GUITexture in the next free cell of a 12 x 16 grid over the screen, so each has its own rect.</summary>
		static GUITexture Texture(GameObject go)
		{
			GUITexture g = go.AddComponent<GUITexture>();
			int cell = nextCell++;
			float w = Screen.width / 12f, h = Screen.height / 16f;
			go.transform.position = new Vector3(((cell % 12) + 0.5f) * w / Screen.width, 1f - ((cell / 12 % 16) + 0.5f) * h / Screen.height, 0);
			go.transform.localScale = Vector3.zero;
			g.pixelInset = new Rect(-w / 2 + 2, -h / 2 + 2, w - 4, h - 4);
			g.texture = new Texture2D(1, 1) { name = go.name };
			return g;
		}

		static GUITexture Texture(GameObject parent, string name) { return Texture(Child(parent, name)); }

		static GUIText Text(GameObject parent, string name)
		{
			GUIText t = Child(parent, name).AddComponent<GUIText>();
			t.transform.position = new Vector3(0.5f, 0.5f, 0);
			return t;
		}

		/// <summary>Fills the component's empty GameObject, GUITexture, GUIText and Texture fields (and arrays of
		/// them, at the sizes given or their own) with children named after the field.</summary>
		static T Fill<T>(T c, params (string field, int size)[] sizes) where T : Component
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(HideInInspector), false) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					Type ft = f.FieldType;
					int size = sizes.Where(s => s.field == f.Name).Select(s => s.size).DefaultIfEmpty(-1).First();
					if (ft.IsArray && Fillable(ft.GetElementType()))
					{
						Array a = (Array)f.GetValue(c);
						if (size >= 0 && (a == null || a.Length != size))
						{
							Array b = Array.CreateInstance(ft.GetElementType(), size);
							if (a != null) Array.Copy(a, b, Math.Min(a.Length, size));
							a = b;
						}
						if (a == null) continue;
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null || (a.GetValue(i) is UnityEngine.Object o && !o)) a.SetValue(Make(c.gameObject, f.Name + i, ft.GetElementType()), i);
						f.SetValue(c, a);
					}
					else if (Fillable(ft) && !(f.GetValue(c) is UnityEngine.Object existing && existing))
						f.SetValue(c, Make(c.gameObject, f.Name, ft));
				}
			return c;
		}

		static bool Fillable(Type t) { return t == typeof(GameObject) || t == typeof(GUITexture) || t == typeof(GUIText) || typeof(Texture).IsAssignableFrom(t); }

		static object Make(GameObject parent, string name, Type type)
		{
			if (type == typeof(GameObject)) return Child(parent, name);
			if (type == typeof(GUITexture)) return Texture(parent, name);
			if (type == typeof(GUIText)) return Text(parent, name);
			return new Texture2D(1, 1) { name = name };
		}

		// ---- scenes ----

		/// <summary>The first scene: the global ConstInstance with its loading fade, and BootToMainMenu, which goes on to the main menu.</summary>
		[Scene("Boot", 0)]
		static void Boot()
		{
			Global();
			Add<BootToMainMenu>(Root("BootToMainMenu"));
		}

		/// <summary>The global object that Boot leaves behind for every later scene (DontDestroyOnLoad).</summary>
		public static void Global()
		{
			GameObject global = Root("ConstInstance");
			ConstInstance constInstance = Add<ConstInstance>(global);
			LevelLoadFade fade = Add<LevelLoadFade>(global);
			constInstance.levelLoadFade = fade;
			fade.uiPanel = Child(global, "LoadingPanel");
			fade.ui_BG = Texture(fade.uiPanel, "ui_BG");
			LoadingBackground(fade.ui_BG);
			fade.ui_Loading = Texture(fade.uiPanel, "ui_Loading");
			fade.uiLabel_Tip = Text(fade.uiPanel, "uiLabel_Tip");
			fade.uiSprite_Tip = Texture(fade.uiPanel, "uiSprite_Tip");
			fade.uiPanel.SetActive(false);
			Plugins(global);
		}

		/// <summary>The main menu; its Mission Start (levelStart) goes on to the level select.</summary>
		[Scene("MainMenu", 1)]
		static void MainMenu()
		{
			Add<levelStart>(Root("levelStart")).levelName = "GameLevelSelect";
			MainMenuPages();
		}

		[Scene("GameLevelSelect", 2)]
		static void GameLevelSelect()
		{
		}
	}
}
