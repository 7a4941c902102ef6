/*
 * StartDownload fills totalDownloadFiles and the waiting queue and arms the manager. Each Update
 * then collects finished fetches from downloadingFiles, restarts or fails the broken ones, writes
 * the good ones, and tops the running set up from the queue in order. The batch ends in the Update
 * that finds nothing running after the refill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The updater's download queue: fetches the changed files from the resource server, at most
/// CountMax at once, writes each under the local assets folder and notes it in CurDownLoad.txt
/// (so an interrupted update does not fetch it again). A failed file is fetched again up to
/// RetryMax times; once nothing is left, Event_AllComplete tells whether every file arrived.
/// UpdateManager drives it from its Update.
/// </summary>
public class DownloadFilesManager
{
    /// <summary>
    /// A file goes from Waiting to Downloading, then to Success or Fail; a retry goes straight back
    /// to Downloading.
    /// </summary>
    public enum DownloadState
    {
        Waiting,
        Downloading,
        Success,
        Fail,
    }

    public class DownloadFile
    {
        public GameFileVersionConfig gameFile;
        public string url;
        public WWW www;
        public DownloadState state = DownloadState.Waiting;
        public int retryTime;
        /// <summary>The progress when this fetch started; the updater's timeout check compares against it.</summary>
        public float progress;

        public void StartDownload()
        {
            progress = 0;
            state = DownloadState.Downloading;
            www = new WWW(url);
            if (UpdateStep_Base.StepInfor != null && UpdateStep_Base.StepInfor.Mono != null)
            {
                // Without StepInfor or its Mono the fetch still runs, only without that coroutine
                // watching it.
                UpdateStep_Base.StepInfor.Mono.StartCoroutine("CheckFileDownloadingProgress", this);
            }
        }
    }

    public static Action<bool> Event_AllComplete;
    public static int CountMax = 5;
    public static int RetryMax = 3;

    public List<DownloadFile> totalDownloadFiles = new List<DownloadFile>();
    public List<DownloadFile> downloadingFiles = new List<DownloadFile>();
    public int downLoadedFileCount;

    string localAssetsPath;
    string streamingAssetsPath;
    List<DownloadFile> waitingFiles = new List<DownloadFile>();
    bool isStart;
    bool allOk;

    /// <summary>
    /// Both paths are prefixed to file names as they stand, so each must end with a separator.
    /// </summary>
    public void InitState(string localAssetsPath, string streamingAssetsPath, string curDownLoadFileInfor)
    {
        this.localAssetsPath = localAssetsPath;
        this.streamingAssetsPath = streamingAssetsPath;
    }

    public void StartDownload(List<GameFileVersionConfig> files, string serverPath)
    {
        totalDownloadFiles.Clear();
        downloadingFiles.Clear();
        waitingFiles.Clear();
        downLoadedFileCount = 0;
        for (int i = 0; i < files.Count; i++)
        {
            DownloadFile file = new DownloadFile();
            file.gameFile = files[i];
            file.url = (files[i].useLocal ? "file://" + streamingAssetsPath : serverPath) + files[i].filename;
            totalDownloadFiles.Add(file);
            waitingFiles.Add(file);
        }
        // Any Fail clears it, and it is passed to Event_AllComplete at the end.
        allOk = true;
        isStart = true;
    }

    public void Update()
    {
        if (!isStart)
        {
            return;
        }
        // Walking backwards lets RemoveAt(i) drop an entry without skipping the next one.
        for (int i = downloadingFiles.Count - 1; i >= 0; i--)
        {
            DownloadFile file = downloadingFiles[i];
            if (file.www == null || !file.www.isDone)
            {
                continue;
            }
            if (!string.IsNullOrEmpty(file.www.error))
            {
                Mogo.Util.LoggerHelper.Error("DownloadFilesManager: " + file.url + " " + file.www.error);
                file.www = null;
                file.retryTime++;
                // With RetryMax 3 a file is fetched up to four times; a restarted file stays in
                // downloadingFiles, because continue skips the RemoveAt.
                if (file.retryTime <= RetryMax)
                {
                    file.StartDownload();
                    continue;
                }
                file.state = DownloadState.Fail;
                allOk = false;
            }
            else if (FileApp.WriteFileToDisk(localAssetsPath + file.gameFile.filename, file.www.bytes))
            {
                file.www = null;
                file.state = DownloadState.Success;
                downLoadedFileCount++;
                if (UpdateStep_Base.StepInfor != null && UpdateStep_Base.StepInfor.Mono != null)
                {
                    // Recorded only after its bytes were written.
                    UpdateStep_Base.StepInfor.Mono.SendMessage("WriteCurGameFileVersionConfigInfor", file.gameFile);
                }
            }
            else
            {
                file.www = null;
                file.state = DownloadState.Fail;
                allOk = false;
            }
            downloadingFiles.RemoveAt(i);
        }
        while (downloadingFiles.Count < CountMax && waitingFiles.Count > 0)
        {
            DownloadFile file = waitingFiles[0];
            waitingFiles.RemoveAt(0);
            downloadingFiles.Add(file);
            file.StartDownload();
        }
        // Checked after the refill, so the batch ends only when both lists are empty; an empty
        // file list completes on the first Update with true.
        if (downloadingFiles.Count == 0)
        {
            isStart = false;
            if (Event_AllComplete != null)
            {
                Event_AllComplete(allOk);
            }
        }
    }
}
