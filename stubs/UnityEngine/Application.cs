// Stands in for Unity's Application: the paths of the game's files, version, platform, quitting
// and opening URLs (recorded in OpenedURLs, not opened).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		static string repo, persistent, streaming;
		public static readonly List<string> OpenedURLs = new List<string>();

		// The repo root: env GAME_REPO_DIR, else the folder holding Game.sln above the current
		// directory or the program's folder.
		public static string RepoRoot
		{
			get
			{
				if (repo != null) return repo;
				repo = Environment.GetEnvironmentVariable("GAME_REPO_DIR");
				foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (string d = start; repo == null && d != null; d = Path.GetDirectoryName(d))
						if (File.Exists(Path.Combine(d, "Game.sln"))) repo = d;
				if (repo == null) repo = Directory.GetCurrentDirectory();
				return repo;
			}
		}
		public static string dataPath { get { return Path.Combine(RepoRoot, "data"); } }
		// data/StreamingAssets, unless the host sets the project's own (the asset tools' scene does).
		public static string streamingAssetsPath { get { return streaming ?? Path.Combine(RepoRoot, "data", "StreamingAssets"); } set { streaming = value; } }
		// env GAME_DATA_DIR, else a folder under the system temp.
		public static string persistentDataPath
		{
			get
			{
				if (persistent == null)
				{
					persistent = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(persistent)) persistent = Path.Combine(Path.GetTempPath(), "game-data");
					Directory.CreateDirectory(persistent);
				}
				return persistent;
			}
		}

		public static string version { get; set; } = "1.0.0";
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = 30;

		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }

		public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { PlayerLoop.quitRequested = true; }
	}

	public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
