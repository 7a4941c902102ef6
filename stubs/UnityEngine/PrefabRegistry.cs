// Stands in for what a Unity prefab holds beyond its blank art: the inspector values (which child
// calls which method on a click, toggle groups...). The start registers one build action a
// component type, PrefabRegistry.Register<FriendPanel>(p => { ... }), which runs on every new
// component of that type right after its serialized fields are filled, as a prefab's values load.
// Several registrations for one type all run, in the order they were made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PrefabRegistry
	{
		static readonly Dictionary<Type, Action<Component>> builds = new Dictionary<Type, Action<Component>>();

		public static void Register<T>(Action<T> build) where T : Component
		{
			Action<Component> before;
			builds.TryGetValue(typeof(T), out before);
			builds[typeof(T)] = before + (c => build((T)c));
		}

		internal static void Apply(Component c)
		{
			Action<Component> build;
			if (builds.TryGetValue(c.GetType(), out build)) build(c);
		}
	}
}
