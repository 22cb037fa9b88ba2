// Stand-in for Unity's Instantiate: clones a GameObject hierarchy, copies each component's
// serialized fields (the engine's own components whole) and points every reference into the
// original hierarchy at its clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engine = typeof(Object).Assembly;

		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject rootOriginal = original as GameObject;
			if (ReferenceEquals(rootOriginal, null)) rootOriginal = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
			GameObject root;
			Runtime.BeginDeferred();
			try
			{
				root = CloneObject(rootOriginal, null, map);
				root.name = rootOriginal.name + "(Clone)";
				root.transform.position = position.HasValue ? position.Value : rootOriginal.transform.position;
				root.transform.rotation = rotation.HasValue ? rotation.Value : rootOriginal.transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				{
					Component from = pair.Key as Component;
					if (ReferenceEquals(from, null) || from is Transform) continue;
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			finally
			{
				Runtime.EndDeferred();
			}
			Object result;
			return map.TryGetValue(original, out result) ? result : root;
		}

		static GameObject CloneObject(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject to = new GameObject(from.name);
			map[from] = to;
			map[from.transform] = to.transform;
			to.tag = from.tag;
			to.layer = from.layer;
			to.activeField = from.activeField;
			if (!ReferenceEquals(parent, null))
			{
				to.transform.parent = parent;
				to.transform.localPosition = from.transform.localPosition;
				to.transform.localRotation = from.transform.localRotation;
			}
			to.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObjectField = to;
				to.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in from.transform.children.ToArray())
				CloneObject(child.gameObject, to.transform, map);
			return to;
		}

		static bool Bookkeeping(FieldInfo f)
		{
			Type t = f.DeclaringType;
			return t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour);
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (Bookkeeping(f) || f.IsLiteral || f.IsInitOnly && t.Assembly != engine) continue;
					bool engineField = t.Assembly == engine;
					if (!engineField && !Serialized(f)) continue;
					f.SetValue(to, Copy(f.GetValue(from), map, engineField));
				}
			to.OnCloned();
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) return false;
			return SerializableType(f.FieldType);
		}

		static bool SerializableType(Type type)
		{
			// Every struct passes here, while Unity serializes a custom struct only when it is
			// marked Serializable.
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(type)) return true;
			if (type.IsArray) return SerializableType(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(type.GetGenericArguments()[0]);
			return type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type);
		}

		static object Copy(object value, Dictionary<Object, Object> map, bool shallow)
		{
			// A null field stays null in the clone; Unity's serializer gives a null serialized
			// field of a plain class, array or list a fresh empty instance.
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (shallow) return value;
			// The copy keeps the value's runtime type, where Unity's serializer rebuilds a plain
			// class as the field's declared type.
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
			if (type.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(Copy(src.GetValue(i), map, false), i);
				return dst;
			}
			if (value is IList && type.IsGenericType)
			{
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) dst.Add(Copy(item, map, false));
				return dst;
			}
			if (type.IsSerializable)
			{
				object dst = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
						if (!f.IsLiteral && Serialized(f)) f.SetValue(dst, Copy(f.GetValue(value), map, false));
				return dst;
			}
			return value;
		}

		class ReferenceComparer : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored here; Unity adds the required component when this script is
		/// added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
