using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Update step 3: fetches the server's file list (rr.unity3d, a bundle whose main asset is the
/// list's text), compares it with the local one (rr.dat, then the files CurDownLoad.txt noted
/// during an unfinished update) and hands the changed files to the download queue.
/// </summary>
public class UpdateStep_CompareAndLoadFiles : UpdateStep_Base
{
    public static Action<GameFileVersionConfig[], List<GameFileVersionConfig>> Event_LoadingFiles;

    public UpdateStep_CompareAndLoadFiles()
    {
        CurStep = Step.CompareAndLoadFiles;
    }

    public override void Operation(string GameConfigPath, string assetIp)
    {
        base.Operation(GameConfigPath, assetIp);
        StepInfor.Mono.StartCoroutine(CompareFiles());
    }

    IEnumerator CompareFiles()
    {
        string path = ServerPath + RRFileName + "?" + UnityEngine.Random.Range(1, 1000);
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            ShowWWWError(www);
            ShowConfirm("网络异常", "连接服务器失败，请稍后重试。", "重试", delegate ()
            {
                Application.LoadLevel(Application.loadedLevel);
            }, "file list error==>path:" + path + "==>www.error:" + www.error);
            yield break;
        }
        GameFileVersionConfig[] serverFiles = GameFileVersionConfig.Parse((www.assetBundle.mainAsset as TextAsset).text);
        www.assetBundle.Unload(true);
        www.Dispose();

        List<GameFileVersionConfig> localFiles = new List<GameFileVersionConfig>();
        string[] localLists = { StepInfor.LocalAssetsPath + LocalRRFileName, StepInfor.LocalAssetsPath + StepInfor.CurDownLoadFileInfor };
        for (int i = 0; i < localLists.Length; i++)
        {
            if (File.Exists(localLists[i]))
            {
                localFiles.AddRange(GameFileVersionConfig.Parse(File.ReadAllText(localLists[i])));
            }
        }
        List<GameFileVersionConfig> waitingUpdateFileList = GetChangedFiles(serverFiles, localFiles);
        Mogo.Util.LoggerHelper.Info("UpdateStep_CompareAndLoadFiles==>server files:" + serverFiles.Length + "==>changed:" + waitingUpdateFileList.Count);
        if (Event_CurStepInfor != null)
        {
            Event_CurStepInfor(Step.DownLoadFiles);
        }
        if (Event_LoadingFiles != null)
        {
            Event_LoadingFiles(serverFiles, waitingUpdateFileList);
        }
    }

    /// <summary>
    /// The server files whose MD5 differs from the local copy's, or that have no local copy. A
    /// later local line of the same file (a file downloaded since rr.dat was written) wins.
    /// </summary>
    public static List<GameFileVersionConfig> GetChangedFiles(GameFileVersionConfig[] serverFiles, List<GameFileVersionConfig> localFiles)
    {
        Dictionary<string, string> localMd5 = new Dictionary<string, string>();
        for (int i = 0; i < localFiles.Count; i++)
        {
            localMd5[localFiles[i].filename] = localFiles[i].md5text;
        }
        List<GameFileVersionConfig> changed = new List<GameFileVersionConfig>();
        for (int i = 0; i < serverFiles.Length; i++)
        {
            string md5;
            if (!localMd5.TryGetValue(serverFiles[i].filename, out md5) || md5 != serverFiles[i].md5text)
            {
                changed.Add(serverFiles[i]);
            }
        }
        return changed;
    }
}
