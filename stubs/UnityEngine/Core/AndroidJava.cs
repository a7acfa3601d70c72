// Stand-in for the Unity engine (UnityEngine.dll): the Java bridge. Calls go to the handler a stand-in registered for the class (AndroidJavaRegistry); other classes answer blank.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AndroidJavaRegistry
	{
		static readonly Dictionary<string, Func<string, object[], object>> s_handlers = new Dictionary<string, Func<string, object[], object>>();

		public static void Register(string className, Func<string, object[], object> handler)
		{
			lock (s_handlers)
				s_handlers[className] = handler;
		}

		internal static Func<string, object[], object> Find(string className)
		{
			lock (s_handlers)
				return className != null && s_handlers.TryGetValue(className, out var h) ? h : null;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_className;
		internal readonly Func<string, object[], object> m_handler;

		public AndroidJavaObject(string className, params object[] args) : this(className, false)
		{
			m_handler?.Invoke("<init>", args ?? new object[0]);
		}

		internal AndroidJavaObject(string className, bool noInit)
		{
			m_className = className;
			m_handler = AndroidJavaRegistry.Find(className);
		}

		protected object Send(string method, object[] args, Type result)
		{
			args = args ?? new object[0];
			// With no handler registered for the class, a call answers the default value of the
			// result type, or a new handler-less object named after the method. Unity on Android
			// calls into Java instead and throws AndroidJavaException when the method is missing.
			if (m_handler == null)
				return result == typeof(AndroidJavaObject) ? new AndroidJavaObject(m_className + "." + method, true) : Blank(result);
			return Convert(m_handler(method, args), result);
		}

		static object Blank(Type t)
		{
			return t != null && t.IsValueType ? Activator.CreateInstance(t) : null;
		}

		static object Convert(object value, Type t)
		{
			if (t == null || value == null)
				return Blank(t);
			if (t.IsInstanceOfType(value))
				return value;
			if (t == typeof(string))
				return value.ToString();
			if (t == typeof(AndroidJavaObject) && value is string className)
				return new AndroidJavaObject(className, true);
			return System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
		}

		public void Call(string methodName, params object[] args) => Send(methodName, args, null);
		public T Call<T>(string methodName, params object[] args) => (T)Send(methodName, args, typeof(T));
		public void CallStatic(string methodName, params object[] args) => Send(methodName, args, null);
		public T CallStatic<T>(string methodName, params object[] args) => (T)Send(methodName, args, typeof(T));
		/// <summary>
		/// Fields go to the handler as calls that carry the field name and no arguments, whereas
		/// Unity reads the Java field itself.
		/// </summary>
		public T Get<T>(string fieldName) => (T)Send(fieldName, new object[0], typeof(T));
		public void Set<T>(string fieldName, T val) => Send(fieldName, new object[] { val }, null);
		public T GetStatic<T>(string fieldName) => (T)Send(fieldName, new object[0], typeof(T));
		public void SetStatic<T>(string fieldName, T val) => Send(fieldName, new object[] { val }, null);

		/// <summary>
		/// This does nothing, whereas Unity releases the Java reference here.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
		}
	}

	// A C# object the Java side calls back: Invoke finds the method by name.
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}

		public virtual object Invoke(string methodName, object[] args)
		{
			var m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			if (m == null)
				throw new Exception("No such proxy method: " + GetType().Name + "." + methodName);
			return m.Invoke(this, args);
		}
	}
}
