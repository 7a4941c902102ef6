using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[FreshGame]
public class PatcherTests
{
	static string TempDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "patcher-" + Path.GetRandomFileName()) + "/";
		Directory.CreateDirectory(dir);
		return dir;
	}

	// A server file is fetched when no local copy has its MD5; a line CurDownLoad.txt added after
	// rr.dat was written counts over rr.dat's.
	[Fact]
	public void OnlyFilesWhoseMd5DiffersFromTheLatestLocalLineAreFetched()
	{
		GameFileVersionConfig[] server = GameFileVersionConfig.Parse("filename,md5text,fileSize\na.unity3d,m1,10\nb.unity3d,m2,20\nc.unity3d,m3,30\nd.unity3d,m4,40\n");
		List<GameFileVersionConfig> local = new List<GameFileVersionConfig>();
		local.AddRange(GameFileVersionConfig.Parse("filename,md5text,fileSize\na.unity3d,m1,10\nb.unity3d,old,20\nc.unity3d,old,30"));
		local.AddRange(GameFileVersionConfig.Parse("filename,md5text,fileSize,useLocal\nc.unity3d,m3,30,False\n=====>allOk:True\n"));

		List<GameFileVersionConfig> changed = UpdateStep_CompareAndLoadFiles.GetChangedFiles(server, local);

		Assert.Equal(new[] { "b.unity3d", "d.unity3d" }, changed.ConvertAll(f => f.filename).ToArray());
		Assert.Equal(40, changed[1].fileSize);
	}

	// A file that fails is fetched again RetryMax times, then given up; the others are written
	// under the local folder and the queue ends telling that not all arrived.
	[Fact]
	public void FailedDownloadIsRetriedThenTheUpdateReportsFailure()
	{
		string server = TempDir();
		string local = TempDir();
		File.WriteAllText(server + "ok.unity3d", "bundle");
		List<GameFileVersionConfig> files = new List<GameFileVersionConfig>(GameFileVersionConfig.Parse("ok.unity3d,m1,6\nmissing.unity3d,m2,9"));
		DownloadFilesManager manager = new DownloadFilesManager();
		manager.InitState(local, local, "CurDownLoad.txt");
		bool? result = null;
		System.Action<bool> done = ok => result = ok;
		DownloadFilesManager.Event_AllComplete += done;
		try
		{
			manager.StartDownload(files, "file://" + server);
			for (int i = 0; i < 500 && result == null; i++)
			{
				manager.Update();
				Thread.Sleep(5);
			}
		}
		finally
		{
			DownloadFilesManager.Event_AllComplete -= done;
		}

		Assert.False(result);
		Assert.Equal("bundle", File.ReadAllText(local + "ok.unity3d"));
		Assert.Equal(1, manager.downLoadedFileCount);
		DownloadFilesManager.DownloadFile missing = manager.totalDownloadFiles[1];
		Assert.Equal(DownloadFilesManager.DownloadState.Fail, missing.state);
		Assert.Equal(DownloadFilesManager.RetryMax + 1, missing.retryTime);
		Assert.False(File.Exists(local + "missing.unity3d"));
	}

	// AnalysisTXTFile, started with the menu's settings, files each missing bundle of the copy
	// logs under the kind of the last log name seen (none under a name of no known kind) and
	// writes the numbered list beside them.
	[Fact]
	public void AnalysisTxtFileSortsMissingBundlesOfTheLogsByKind()
	{
		string dir = TempDir();
		File.WriteAllText(dir + "log1.log", "character.txt\n找不到文件character/hero.unity3d\n找不到文件character/hero.unity3d\nlua.txt\n找不到文件lua/main.unity3d\naudio.txt\n找不到文件audio/hit.unity3d\n");
		GameObject tools = new GameObject("tools");
		SourceToolMenu menu = tools.AddComponent<SourceToolMenu>();
		menu.analysisTxtPath = dir;
		menu.analysisTxtFileName = "MissFiles";
		tools.AddComponent<AnalysisTXTFile>();
		PlayerLoop.Step(1);
		Object.Destroy(tools);

		List<string> lines = new List<string>(File.ReadAllLines(dir + "MissFiles.txt")).ConvertAll(l => l.Trim());
		lines.RemoveAll(l => l.Length == 0);
		Assert.Equal(new[] { "1.character", "character/hero.unity3d", "2.audio", "audio/hit.unity3d" }, lines.ToArray());
	}

	// CommonFileFiltrate copies the source's bundles that the target folder holds nowhere into
	// the target's FiltrateDirectory, each under its folder.
	[Fact]
	public void CommonFileFiltrateCopiesTheBundlesTheTargetLacks()
	{
		string source = TempDir();
		string target = TempDir();
		Directory.CreateDirectory(source + "assetbundles/character");
		Directory.CreateDirectory(target + "assetbundles/LuaConfig/character");
		File.WriteAllText(source + "assetbundles/character/hero.unity3d", "hero");
		File.WriteAllText(source + "assetbundles/character/bear.unity3d", "bear");
		File.WriteAllText(target + "assetbundles/LuaConfig/character/hero.unity3d", "hero");
		GameObject tools = new GameObject("tools");
		SourceToolMenu menu = tools.AddComponent<SourceToolMenu>();
		menu.fatherSourceFilePath = source;
		menu.fatherTargetFilePath = target;
		tools.AddComponent<MyCopyFile>();
		tools.AddComponent<CommonFileFiltrate>();
		PlayerLoop.Step(1);
		Object.Destroy(tools);

		string[] copied = Directory.GetFiles(target + "assetbundles/FiltrateDirectory", "*", SearchOption.AllDirectories);
		Assert.Equal(new[] { target + "assetbundles/FiltrateDirectory/character/bear.unity3d" }, copied);
		Assert.Equal("bear", File.ReadAllText(copied[0]));
	}

	// The asset tools' scene from the start (--scene Tools, tool=AnalysisAndClassify), both passes
	// (PC and Android, the manifests of its own folder): of the sample bundles, those the tables name
	// go to LuaConfig, a map's scene and the monsters of its level config under the map's name; a
	// bundle nothing names stays behind.
	[Fact]
	public void ToolsSceneCopiesTheBundlesTheGameNames()
	{
		// The level config and a map file as the game keeps them once downloaded.
		string server = Path.Combine(Application.dataPath, "server");
		Directory.CreateDirectory(DLManager.LocalAssetsPath + "config");
		File.WriteAllBytes(DLManager.LocalAssetsPath + "config/level.cxml", ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "level.xml"))));
		File.WriteAllBytes(DLManager.LocalAssetsPath + "map3.cxml", ConfigBuilder.BuildMap(File.ReadAllBytes(Path.Combine(server, "maps.xml")), 3));
		string target = Path.Combine(Path.GetTempPath(), "tools-" + Path.GetRandomFileName());
		string streaming = Application.streamingAssetsPath;
		Program.toolSettings.AddRange(new string[] { "tool=AnalysisAndClassify", "androidPlatfor=true",
			"fatherSourceFilePath=" + Path.Combine(Application.dataPath, "tools", "bundles"), "fatherTargetFilePath=" + target });
		Program.Start(null, "Tools");
		PlayerLoop.Step(2);
		Application.streamingAssetsPath = streaming;

		foreach (string platform in new string[] { "assetbundles", "assetbundles_android" })
		{
			string copied = Path.Combine(target, platform);
			Assert.True(File.Exists(Path.Combine(copied, "LuaConfig", "character", "player_warrior.prefab.unity3d")));
			Assert.True(File.Exists(Path.Combine(copied, "backgroundAsset", "map3", "scene", "map3.unity3d")));
			Assert.True(File.Exists(Path.Combine(copied, "backgroundAsset", "map3", "character", "mon_wolf.prefab.unity3d")));
		}
		Assert.Empty(Directory.GetFiles(target, "mon_bear*", SearchOption.AllDirectories));
	}

	// A misspelt tool class or setting is named, and the tools' start ends before any tool runs.
	[Fact]
	public void ToolsSceneStopsAtAnUnknownName()
	{
		string streaming = Application.streamingAssetsPath;
		TextWriter err = System.Console.Error;
		StringWriter said = new StringWriter();
		System.Console.SetError(said);
		foreach (string wrong in new string[] { "tool=AnalysisTxtFile", "analysisTxtPth=x" })
		{
			Program.toolSettings.Clear();
			Program.toolSettings.Add(wrong);
			Program.Start(null, "Tools");
			Assert.True(PlayerLoop.quitRequested);
			PlayerLoop.quitRequested = false;
			Application.streamingAssetsPath = streaming;
		}
		System.Console.SetError(err);
		Program.toolSettings.Clear();
		Assert.Contains("Error: unknown tool class: AnalysisTxtFile", said.ToString());
		Assert.Contains("Error: unknown setting: analysisTxtPth", said.ToString());
	}
}
