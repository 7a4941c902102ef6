// Stands in for Unity's scene loading: SceneManager (UnityEngine.SceneManagement), Scene and
// AsyncOperation, with SceneRegistry, the table of scenes the start fills.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// The scenes the game can load, in build order: the start calls
	// SceneRegistry.Register("name", () => { /* create the scene's root objects */ }) for each scene.
	// Loading a scene drops every object not marked DontDestroyOnLoad, then runs its build action.
	public static class SceneRegistry
	{
		internal static readonly List<string> names = new List<string>();
		internal static readonly Dictionary<string, Action> builds = new Dictionary<string, Action>();
		public static void Register(string name, Action build)
		{
			if (!builds.ContainsKey(name)) names.Add(name);
			builds[name] = build;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { name = "", buildIndex = -1 };
		static string pending;
		static AsyncOperation pendingOp;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(SceneRegistry.names[sceneBuildIndex]); }
		// The load happens at the end of the current frame (at once outside a frame).
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			if (!SceneRegistry.builds.ContainsKey(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: not registered"); return null; }
			pending = sceneName;
			pendingOp = new AsyncOperation();
			AsyncOperation op = pendingOp;
			PlayerLoop.LoadSceneSoon();
			return op;
		}

		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			AsyncOperation op = pendingOp;
			pending = null; pendingOp = null;
			PlayerLoop.ClearScene();
			active = new Scene { name = name, buildIndex = SceneRegistry.names.IndexOf(name) };
			try { SceneRegistry.builds[name](); }
			catch (Exception ex) { Debug.LogException(ex); }
			op.isDone = true;
		}
	}
}
