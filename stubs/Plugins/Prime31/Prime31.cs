// Stand-in for Prime31's plugin base classes (AbstractManager, MonoBehaviourGUI) and Prime31.FlurryAnalytics.
// A manager is the object that the Java side's callbacks reach by its name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>Base of the plugins' managers: one persistent object per manager, named after its class.</summary>
	public class AbstractManager : MonoBehaviour
	{
		/// <summary>Creates the manager's object (named after the type, kept across scenes) unless it is there.</summary>
		public static void initialize(Type type)
		{
			if (UnityEngine.Object.FindObjectOfType(type) != null) return;
			GameObject go = new GameObject(type.ToString());
			go.AddComponent(type);
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
	}

	/// <summary>Base of the plugins' demo GUIs.</summary>
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}

	/// <summary>Flurry analytics: the device sends the event; here it is logged.</summary>
	public static class FlurryAnalytics
	{
		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			List<string> pairs = new List<string>();
			if (parameters != null) foreach (KeyValuePair<string, string> kv in parameters) pairs.Add(kv.Key + "=" + kv.Value);
			Debug.Log("[Flurry] logEvent " + eventName + " {" + string.Join(", ", pairs) + "}");
		}
	}
}
