// Stands in for what a Unity prefab holds beyond its blank art: the inspector values (which child
// calls which method on a click, toggle groups...). The start registers one build action a
// component type, PrefabRegistry.Register<FriendPanel>(p => { ... }), which runs on every new
// component of that type right after its serialized fields are filled (one made for another's field too), as a prefab's values load.
// Several registrations for one type all run, in the order they were made; registering the same
// build again changes nothing. A prefab loaded by name (Resources.Load, an asset bundle's asset)
// gets what PrefabRegistry.Register("name", go => { ... }) adds to its blank object; RegisterAsset
// does the same for the assets of the bundles whose names start with a prefix (a model's prefab
// holds its Animator and skinned mesh).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PrefabRegistry
	{
		static readonly Dictionary<Type, List<Delegate>> builds = new Dictionary<Type, List<Delegate>>();
		static readonly Dictionary<string, Action<GameObject>> assetBuilds = new Dictionary<string, Action<GameObject>>();

		public static void RegisterAsset(string bundlePrefix, Action<GameObject> build) { assetBuilds[bundlePrefix] = build; }

		internal static void ApplyAsset(string bundle, GameObject asset)
		{
			foreach (KeyValuePair<string, Action<GameObject>> b in assetBuilds)
				if (bundle != null && bundle.StartsWith(b.Key)) b.Value(asset);
		}

		static readonly Dictionary<string, Action<GameObject>> named = new Dictionary<string, Action<GameObject>>();

		public static void Register(string prefabName, Action<GameObject> build)
		{
			named[prefabName] = build;
		}

		internal static void Apply(GameObject prefab)
		{
			Action<GameObject> build;
			if (named.TryGetValue(prefab.name, out build)) build(prefab);
		}

		public static void Register<T>(Action<T> build) where T : Component
		{
			List<Delegate> list;
			if (!builds.TryGetValue(typeof(T), out list))
				builds[typeof(T)] = list = new List<Delegate>();
			foreach (Delegate d in list)
				if (d.Method == build.Method && d.Target == build.Target) return;
			list.Add(build);
		}

		static readonly HashSet<Type> running = new HashSet<Type>();

		// A component made as another's field (field: true) gets its type's builds too, unless they are
		// running already (a cloak screen's entries each hold a screen of their own).
		internal static void Apply(Component c, bool field = false)
		{
			List<Delegate> list;
			if (!builds.TryGetValue(c.GetType(), out list) || field && running.Contains(c.GetType())) return;
			bool first = running.Add(c.GetType());
			try { foreach (Delegate d in list.ToArray()) d.DynamicInvoke(c); }
			finally { if (first) running.Remove(c.GetType()); }
		}
	}
}
