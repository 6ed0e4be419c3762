// Stand-in for Unity's script runtimes: UnityScript.Lang (Array, UnityBuiltins) and Boo.Lang.Runtime.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable untyped array: indexing past the end grows it.</summary>
	public class Array : IEnumerable
	{
		readonly ArrayList items = new ArrayList();

		public Array() { }

		public Array(params object[] values) { items.AddRange(values); }

		public object this[int index]
		{
			get { return items[index]; }
			set { while (items.Count <= index) items.Add(null); items[index] = value; }
		}

		public int length { get { return items.Count; } set { while (items.Count < value) items.Add(null); if (items.Count > value) items.RemoveRange(value, items.Count - value); } }
		public int Count { get { return items.Count; } }
		public void Add(object value) { items.Add(value); }
		public int Push(object value) { items.Add(value); return items.Count; }
		public void Clear() { items.Clear(); }
		public void RemoveAt(int index) { items.RemoveAt(index); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		/// <summary>The leading integer of a string, as UnityScript's parseInt reads it (0 when there is none).</summary>
		public static int parseInt(string value)
		{
			string s = (value ?? "").Trim();
			int end = 0;
			if (end < s.Length && (s[end] == '-' || s[end] == '+')) end++;
			while (end < s.Length && char.IsDigit(s[end])) end++;
			int result;
			return int.TryParse(s.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
		}

		public static int parseInt(float value) { return (int)value; }

		public static int parseInt(int value) { return value; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			return Equals(lhs, rhs);
		}

		public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Always joins both operands as strings, so 1 and 2 give "12".
		/// </summary>
		public static object op_Addition(object lhs, object rhs) { return Convert.ToString(lhs, CultureInfo.InvariantCulture) + Convert.ToString(rhs, CultureInfo.InvariantCulture); }
	}
}
