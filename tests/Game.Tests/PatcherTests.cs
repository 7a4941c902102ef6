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
	// logs under the kind of the last log name seen and writes the numbered list beside them.
	[Fact]
	public void AnalysisTxtFileSortsMissingBundlesOfTheLogsByKind()
	{
		string dir = TempDir();
		File.WriteAllText(dir + "log1.log", "character.txt\n找不到文件character/hero.unity3d\n找不到文件character/hero.unity3d\naudio.txt\n找不到文件audio/hit.unity3d\n");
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
}
