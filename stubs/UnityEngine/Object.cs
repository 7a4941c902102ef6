// Stands in for Unity's UnityEngine.Object: the base of every engine object (name, fake null,
// Destroy at the end of the frame, Instantiate as a deep clone, DontDestroyOnLoad).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Every object takes a fresh id from one shared counter, which is also its hash code, and its
	/// destroyed flag makes ==, Equals and the bool conversion treat it as null. Instantiate of a
	/// GameObject or a component clones the whole hierarchy first, then copies serialized fields
	/// with references into the hierarchy pointed at their clones.
	/// </summary>
	public class Object
	{
		static int nextId;

		// The device's clock zone: the game's own, KST (UTC+9), that TimerManager.createByYMDHMS
		// counts the day's windows in, unless TZ names another.
		static Object()
		{
			if (Environment.GetEnvironmentVariable("TZ") == null)
			{
				Environment.SetEnvironmentVariable("TZ", "Asia/Seoul");
				TimeZoneInfo.ClearCachedData();
			}
		}
		int id = ++nextId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value ?? ""; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

		// Unity's fake null: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t > 0f) PlayerLoop.After(t, () => Destroy(obj));
			else PlayerLoop.QueueDestroy(obj);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (obj != null) PlayerLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child is handled by marking its root here; Unity only warns for an object that is
			// not a root and keeps nothing.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in PlayerLoop.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T g) return g;
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original) { return Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		internal virtual Object CloneAsset() { Object copy = (Object)MemberwiseClone(); copy.id = ++nextId; return copy; }

		static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneHierarchy(srcGo, map);
			clone.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			clone.transform.localPosition = srcGo.transform.position;
			clone.transform.localRotation = srcGo.transform.rotation;
			PlayerLoop.Sync(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			go.activeSelfField = src.activeSelfField;
			go.tag = src.tag;
			go.layer = src.layer;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = go.AddComponentRaw(c.GetType());
				if (c is Behaviour b) ((Behaviour)nc).enabledField = b.enabledField;
				map[c] = nc;
			}
			for (int i = 0; i < st.childCount; i++)
				CloneHierarchy(st.GetChild(i).gameObject, map).transform.SetParentRaw(t);
			return go;
		}

		// Copies the serialized fields (public or [SerializeField]) as Unity does, pointing references
		// inside the cloned hierarchy at their clones; lists, arrays and [Serializable] classes are
		// copied, not shared.
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in PlayerLoop.SerializedFields(src.GetType()))
				f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v is Object o) { Object m; return !ReferenceEquals(o, null) && map.TryGetValue(o, out m) ? m : v; }
			if (v is Array arr)
			{
				Array na = (Array)arr.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CloneValue(na.GetValue(i), map, depth), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) nl.Add(CloneValue(e, map, depth));
				return nl;
			}
			if (v != null && v.GetType().IsClass && !(v is string) && depth < 7)
			{
				// A [Serializable] class: a copy of its own, as Unity keeps it by value (7 levels deep).
				Type t = v.GetType();
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in PlayerLoop.SerializedFields(t)) f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}
	}
}
