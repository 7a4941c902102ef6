// Stands in for Unity's asset bundles: a bundle is the raw bytes of its file; its main asset is a
// TextAsset of those bytes, other assets are blank objects (built further by what the start
// registers, PrefabRegistry), and the manifest lists no dependencies.
using System;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal byte[] data;
		public Object mainAsset { get { return new TextAsset(data, name); } }

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			return new AssetBundle { data = File.ReadAllBytes(path), name = Path.GetFileName(path) };
		}

		public Object LoadAsset(string name) { return LoadAsset(name, name == "AssetBundleManifest" ? typeof(AssetBundleManifest) : typeof(GameObject)); }
		Object LoadAsset(string name, Type type)
		{
			if (type == typeof(TextAsset)) return mainAsset;
			Object asset = Resources.Blank(type, Path.GetFileNameWithoutExtension(name));
			if (asset is GameObject) PrefabRegistry.ApplyAsset(this.name, (GameObject)asset);
			return asset;
		}
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class AssetBundleManifest : Object
	{
		public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
	}
}
