// Stands in for Unity's Resources and TextAsset: text files come from data/Resources of the repo,
// anything else is a blank object of the asked type (a prefab is a blank GameObject asset).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		// A text file of data/Resources (any extension) as a TextAsset, else a blank prefab.
		public static Object Load(string path)
		{
			string file = FindFile(path);
			if (file != null) return new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
			return Blank(typeof(GameObject), Path.GetFileName(path));
		}

		// A file of data/Resources named path plus any extension.
		static string FindFile(string path)
		{
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*")) return f;
			return File.Exists(full) ? full : null;
		}

		internal static Object Blank(Type type, string name)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, false);
				PrefabRegistry.Apply(go);
				if (type == typeof(GameObject)) return go;
				if (type == typeof(Transform)) return go.transform;
				Component c = go.AddComponentRaw(type);
				PlayerLoop.FillSerializedFields(c, 0);
				return c;
			}
			if (type.IsAbstract) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		public static void UnloadAsset(Object assetToUnload) { }
	}
}
