// Stands in for what a Unity prefab holds beyond its blank art: the inspector values (which child
// calls which method on a click, toggle groups...). The start registers one build action a
// component type, PrefabRegistry.Register<FriendPanel>(p => { ... }), which runs on every new
// component of that type right after its serialized fields are filled, as a prefab's values load.
// Several registrations for one type all run, in the order they were made; registering the same
// build again changes nothing. RegisterAsset gives a Resources prefab (by path) its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PrefabRegistry
	{
		static readonly Dictionary<Type, List<Delegate>> builds = new Dictionary<Type, List<Delegate>>();

		public static void Register<T>(Action<T> build) where T : Component
		{
			List<Delegate> list;
			if (!builds.TryGetValue(typeof(T), out list))
				builds[typeof(T)] = list = new List<Delegate>();
			foreach (Delegate d in list)
				if (d.Method == build.Method && d.Target == build.Target) return;
			list.Add(build);
		}

		// A Resources prefab's components, by its path or its folder ("MiniMap/"): the blank asset
		// Resources.Load gives holds none.
		static readonly Dictionary<string, Action<GameObject>> assets = new Dictionary<string, Action<GameObject>>();

		public static void RegisterAsset(string path, Action<GameObject> build) { assets[path] = build; }

		internal static void ApplyAsset(string path, GameObject go)
		{
			Action<GameObject> build;
			int cut = path.LastIndexOf('/');
			if (assets.TryGetValue(path, out build) || (cut >= 0 && assets.TryGetValue(path.Substring(0, cut + 1), out build)))
				build(go);
		}

		internal static void Apply(Component c)
		{
			List<Delegate> list;
			if (!builds.TryGetValue(c.GetType(), out list)) return;
			foreach (Delegate d in list.ToArray()) d.DynamicInvoke(c);
		}
	}
}
