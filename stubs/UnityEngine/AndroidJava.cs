// Stand-in for the Unity engine's Java bridge. A Java class "a.b.C" is the C# class a.b.C of the Java-side
// stand-ins (stubs/Plugins); each call is logged and made on it by reflection. A class that no stand-in has
// is logged and answers the default value.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		protected readonly string className;
		protected Type type;
		internal object target;

		protected AndroidJavaObject(string className, bool isClass)
		{
			this.className = className;
			type = FindJavaType(className);
		}

		public AndroidJavaObject(string className, params object[] args) : this(className, false)
		{
			Console.WriteLine("[java] new " + className + "(" + Describe(args) + ")");
			if (type != null) target = Activator.CreateInstance(type, Unwrap(args));
		}

		internal AndroidJavaObject(object target) : this(target.GetType().FullName, false) { this.target = target; }

		static Type FindJavaType(string name)
		{
			try { Assembly.Load("Plugins"); } catch (Exception) { }
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
			if (t == null) Console.WriteLine("[java] no class " + name + " on this device");
			return t;
		}

		static object[] Unwrap(object[] args) { return (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.target : a).ToArray(); }

		static string Describe(object[] args) { return string.Join(", ", (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.className : a is string s ? "\"" + s + "\"" : a == null ? "null" : a.ToString())); }

		static T Wrap<T>(object value)
		{
			if (value == null) return default(T);
			if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
			return (T)Convert.ChangeType(value, typeof(T));
		}

		object Run(string method, object[] args, bool isStatic)
		{
			Console.WriteLine("[java] " + className + (isStatic ? "." : "#") + method + "(" + Describe(args) + ")");
			if (type == null) return null;
			object[] raw = Unwrap(args);
			// Overloads are told apart only by parameter count here, while Unity picks the Java
			// method by a signature built from the argument types.
			MethodInfo m = type.GetMethods(Any).FirstOrDefault(x => x.Name == method && x.IsStatic == isStatic && x.GetParameters().Length == raw.Length);
			// A missing method is logged and answers null in this stub, unlike Unity, which throws
			// an AndroidJavaException.
			if (m == null) { Console.WriteLine("[java] NoSuchMethodError: " + className + "." + method); return null; }
			return m.Invoke(isStatic ? null : target, raw);
		}

		object Read(string field, bool isStatic)
		{
			if (type == null) return null;
			BindingFlags flags = Any;
			FieldInfo f = type.GetField(field, flags);
			if (f != null) return f.GetValue(isStatic ? null : target);
			PropertyInfo p = type.GetProperty(field, flags);
			if (p != null) return p.GetValue(isStatic ? null : target);
			Console.WriteLine("[java] NoSuchFieldError: " + className + "." + field);
			return null;
		}

		public void Call(string methodName, params object[] args) { Run(methodName, args, false); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Run(methodName, args, false)); }
		public void CallStatic(string methodName, params object[] args) { Run(methodName, args, true); }
		public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Run(methodName, args, true)); }
		public T Get<T>(string fieldName) { return Wrap<T>(Read(fieldName, false)); }
		public T GetStatic<T>(string fieldName) { return Wrap<T>(Read(fieldName, true)); }
		public void Set<T>(string fieldName, T value) { type?.GetField(fieldName, Any)?.SetValue(target, value); }
		public void SetStatic<T>(string fieldName, T value) { type?.GetField(fieldName, Any)?.SetValue(null, value); }
		/// <summary>
		/// Dispose releases nothing in this stub, unlike Unity, where it frees the object's JNI
		/// reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}
