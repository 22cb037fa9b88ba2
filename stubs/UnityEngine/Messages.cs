// Stand-in for Unity's message dispatch: finds a message method by name on a script,
// private ones and those declared on base classes included, and calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();

		// Every method of that name, most derived first.
		static MethodInfo[] Find(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo[] found;
			if (cache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
			found = list.ToArray();
			cache[key] = found;
			return found;
		}

		public static bool Has(MonoBehaviour target, string name)
		{
			return Find(target.GetType(), name).Length > 0;
		}

		static MethodInfo Pick(MonoBehaviour target, string name, object value, out object[] args)
		{
			args = null;
			MethodInfo noArgs = null;
			foreach (MethodInfo m in Find(target.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (noArgs == null) noArgs = m;
				}
				else if (ps.Length == 1 && value != null)
				{
					object converted;
					if (Convert(value, ps[0].ParameterType, out converted))
					{
						args = new object[] { converted };
						return m;
					}
				}
				else if (ps.Length == 1 && value == null && !ps[0].ParameterType.IsValueType)
				{
					args = new object[] { null };
					if (noArgs == null) return m;
				}
			}
			if (noArgs != null) args = new object[0];
			return noArgs;
		}

		static bool Convert(object value, Type type, out object converted)
		{
			converted = value;
			if (type.IsInstanceOfType(value)) return true;
			if (value is IConvertible && type.IsPrimitive)
			{
				converted = System.Convert.ChangeType(value, type);
				return true;
			}
			return false;
		}

		// Calls the message on one script; true when the script has it.
		public static bool Call(MonoBehaviour target, string name, object value, out object result)
		{
			result = null;
			object[] args;
			MethodInfo m = Pick(target, name, value, out args);
			if (m == null) return false;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Runtime.ReportException(e.InnerException);
			}
			return true;
		}

		// A message the engine sends: Awake, Start, Update, OnTriggerEnter and the like.
		public static void Engine(MonoBehaviour target, string name, object value)
		{
			object result;
			if (Call(target, name, value, out result) && result is IEnumerator)
				Scheduler.Start(target, (IEnumerator)result, null);
		}

		// SendMessage: every script on the object, disabled ones included; inactive objects get nothing.
		public static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null) || mb.destroyed) continue;
				object result;
				if (Call(mb, name, value, out result))
				{
					received = true;
					if (result is IEnumerator) Scheduler.Start(mb, (IEnumerator)result, null);
				}
			}
			return received;
		}

		public static IEnumerator InvokeForCoroutine(MonoBehaviour target, string name, object value)
		{
			object result;
			if (!Call(target, name, value, out result)) return null;
			return result as IEnumerator;
		}
	}
}
