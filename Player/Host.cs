using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Host;

namespace Player
{
	/// <summary>The host's part: starts a scene, runs frames and turns the Player's commands into device input.</summary>
	public static class Host
	{
		public static void Start(string scene)
		{
			Engine.Reset();
			Engine.SceneBuilder = Scenes.Build;
			Engine.SceneNames = Scenes.Names;
			if (scene != "Boot")
			{
				// As after the device's boot: the global object is already there when a later scene starts.
				Engine.BeginLoad();
				Scenes.Global();
				Engine.EndLoad();
			}
			Engine.LoadNow(scene);
			Engine.Frame();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

		public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / Engine.FrameStep - 1e-4)); }

		/// <summary>Runs one command line; false when it is not a command.</summary>
		public static bool Run(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
			switch (words[0])
			{
				case "frames": Frames(int.Parse(rest, CultureInfo.InvariantCulture)); return true;
				case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
				case "click": Click(rest); return true;
				case "key":
					if (!Enum.TryParse(rest, true, out KeyCode code)) { Console.WriteLine("key: no KeyCode " + rest); return true; }
					Input.PressKey(code);
					Frames(2);
					return true;
				case "apppause": Engine.ApplicationPause(bool.Parse(rest)); Frames(1); return true;
				case "send":
					Engine.UnitySendMessage(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : "");
					Frames(1);
					return true;
				case "show": Console.Write(rest.Length == 0 ? Show() : Inspect.Describe(rest)); return true;
			}
			return false;
		}

		public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

		/// <summary>The enabled GUITexture whose object name, or path, is the name given.</summary>
		public static GUITexture FindTexture(string name)
		{
			return (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)) is GUITexture[] all
				? all.FirstOrDefault(g => g.enabled && (PathOf(g.transform) == name || g.name == name))
				: null;
		}

		/// <summary>Touch 0 at the centre of the texture: Began this frame, Ended the next.</summary>
		public static void Click(string name)
		{
			GUITexture target = FindTexture(name);
			if (target == null) { Console.WriteLine("click: no enabled GUITexture " + name); return; }
			Input.Tap(target.GetScreenRect().center);
			Frames(2);
		}

		public static string Show()
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			b.AppendLine("scene " + Application.loadedLevelName);
			foreach (GUITexture g in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
				if (g.enabled)
					b.AppendLine("  texture " + PathOf(g.transform) + " [" + (g.texture != null ? g.texture.name : "none") + "] " + g.color);
			foreach (GUIText t in (GUIText[])UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
				if (t.enabled)
					b.AppendLine("  text " + PathOf(t.transform) + " \"" + (t.text ?? "").Replace("\n", "\\n") + "\"");
			// What OnGUI drew, a run of the same element (a row of icons) as one line with its count.
			List<string> drawn = Engine.GUIDrawn().ToList();
			for (int i = 0, n; i < drawn.Count; i += n)
			{
				for (n = 1; i + n < drawn.Count && drawn[i + n] == drawn[i]; n++) { }
				b.AppendLine("  gui " + drawn[i].Replace("\n", "\\n") + (n > 1 ? " x" + n : ""));
			}
			return b.ToString();
		}
	}
}
