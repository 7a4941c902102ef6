// Stands in for Unity's GameObject: a named node of the scene holding components, with its
// active flag, tag and layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Components sit in one list headed by the Transform made in the constructor; destroyed ones
	/// stay in the list, but every lookup skips them. The public constructors register the object
	/// with PlayerLoop at once, while the internal one with register false marks a prefab asset,
	/// which is never active in the hierarchy and so is skipped by the searches that need
	/// activeInHierarchy.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool keepOnLoad;
		internal bool asset;	// a loaded prefab, not in the scene
		Transform trans;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			trans = new Transform();
			trans.Attach(this);
			components.Add(trans);
			if (register) PlayerLoop.Register(this);
			else asset = true;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return trans; } }
		/// <summary>
		/// Any string is taken as a tag and any int as a layer here; Unity throws for a tag that is
		/// not defined and reports an error for a layer outside 0 to 31.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return !asset && activeSelfField && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			PlayerLoop.Sync(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = AddComponentRaw(type);
			PlayerLoop.FillSerializedFields(c, 0);
			PrefabRegistry.Apply(c);
			PlayerLoop.Sync(this);
			return c;
		}
		internal Component AddComponentRaw(Type type)
		{
			if (type == typeof(Transform)) return trans;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (c is MonoBehaviour mb) PlayerLoop.Register(mb);
			return c;
		}

		public T GetComponent<T>() { Component c = GetComponent(typeof(T)); return c == null ? default(T) : (T)(object)c; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component c = GetComponentInChildren(typeof(T), includeInactive);
			return c == null ? default(T) : (T)(object)c;
		}
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			for (int i = 0; i < trans.childCount; i++)
			{
				c = trans.GetChild(i).gameObject.GetComponentInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (Component c in GetComponentsInChildren(typeof(T), includeInactive)) list.Add((T)(object)c);
			return list.ToArray();
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return list.ToArray();
		}
		void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			for (int i = 0; i < trans.childCount; i++) trans.GetChild(i).gameObject.CollectInChildren(type, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = trans; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!PlayerLoop.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only, by name, or by path from a root when the name holds '/'.
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string rootName = cut < 0 ? path : path.Substring(0, cut);
				foreach (GameObject go in PlayerLoop.AllObjects())
				{
					if (go.transform.parent != null || go.name != rootName || !go.activeSelf) continue;
					Transform t = cut < 0 ? go.transform : go.transform.Find(path.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in PlayerLoop.AllObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
