/*
 * Generic wrappers over Unity's Type-based lookups: each passes typeof(T) to the non-generic Unity
 * call and converts the result back to T with as, so a value of another type becomes null rather
 * than an exception.
 */
using UnityEngine;
using System;

namespace Paladin
{
	namespace Util
	{
		public class GM
		{
			public static T[] FindObjectsOfType<T>()
			{
				return UnityEngine.Object.FindObjectsOfType(typeof(T)) as T[];
			}
			public static T GetComponent<T>(Component caller) where T : Component
			{
				return caller.GetComponent(typeof(T)) as T;
			}
			public static T AddComponent<T>(GameObject parent) where T : Component
			{
				return parent.AddComponent(typeof(T)) as T;
			}

			public static T[] GetComponentsInChildren<T>(Component parent) where T : Component
			{
				Component[] component = parent.GetComponentsInChildren(typeof(T));
				// Each element is converted on its own, so an element that is not a T becomes a
				// null entry and the rest of the array is kept.
				return Array.ConvertAll<Component, T>(component, delegate(Component component0) {
                	return component0 as T;
                });
			}

			public static T[] GetComponentsInChildren<T>(GameObject parent) where T : Component
			{
				Component[] component = parent.GetComponentsInChildren(typeof(T));
				return Array.ConvertAll<Component, T>(component, delegate(Component component0) {
                	return component0 as T;
                });
			}
		} 

	}
} //namespace Paladin
