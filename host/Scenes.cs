// The scene builders: one static method a scene name, marked [Scene]. Each creates the scene's
// GameObjects with the game's components and the inspector values a scene would hold; the game's
// code does the rest. The boot scene is level 0; the others follow in their Order.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class SceneAttribute : Attribute
{
	public readonly string Name;
	public int Order;
	public SceneAttribute(string name) { Name = name; }
}

public static class Scenes
{
	public const string Boot = "FirstCheck";

	public static void Register()
	{
		List<KeyValuePair<SceneAttribute, Action>> found = new List<KeyValuePair<SceneAttribute, Action>>();
		foreach (Type t in typeof(Scenes).Assembly.GetTypes())
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				foreach (SceneAttribute a in m.GetCustomAttributes(typeof(SceneAttribute), false))
				{
					SceneAttribute attr = a;
					MethodInfo method = m;
					Action build = method.GetParameters().Length == 0
						? (Action)(() => method.Invoke(null, null))
						: () => method.Invoke(null, new object[] { attr.Name });
					found.Add(new KeyValuePair<SceneAttribute, Action>(attr, build));
				}
		found.Sort((a, b) =>
		{
			int c = (b.Key.Name == Boot).CompareTo(a.Key.Name == Boot);
			if (c == 0) c = a.Key.Order.CompareTo(b.Key.Order);
			return c != 0 ? c : string.CompareOrdinal(a.Key.Name, b.Key.Name);
		});
		foreach (KeyValuePair<SceneAttribute, Action> s in found) EngineHost.AddScene(s.Key.Name, s.Value);
	}

	[Scene(Boot)]
	static void BuildBoot()
	{
		Make.Obj("FirstCheck").AddComponent<FirstCheck>();
	}
}
