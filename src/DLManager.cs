/*
 * Queues DownLoadFile items in one list and drives them from Update each frame. Waiting files are
 * started while fewer than CountMax are in flight. Finished requests are either written to disk on
 * the main thread or handed to SaveList for a background thread, and Success entries are then
 * removed. QueueCount counts in-flight slots and is shared between Update and the save thread, so
 * every change to it goes through Interlocked. Call Add or Insert to fill the list, then
 * StartDownLoad, and StartSaveThread before any config file whose hotType is not ORTHER completes,
 * because only that thread drains SaveList and frees those slots.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DLManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so Instance returns null until this component's Awake has run.
	/// </summary>
	static DLManager _instance;

    /// <summary>
    /// Cap on QueueCount, checked before each StartDownload; it is public and static, so a change
    /// affects every later frame.
    /// </summary>
    public static int CountMax = 5;                   // 最大同时下载数

	/// <summary>
	/// A Waiting file is started while retryTime is 0 to 3, which allows four attempts before the
	/// limit is hit.
	/// </summary>
	static int ReTryMax = 3;						  // 最大重试次数

    /// <summary>
    /// True only while Update is walking the list; Update sets and clears it within the same call.
    /// </summary>
    public bool listIsOccupied;

    // Use this for initialization
    void Awake()
    {
        // GetComponent returns the DLManager on this GameObject, so if several exist, the one
        // whose Awake ran last becomes Instance.
        _instance = GetComponent<DLManager>();
    }

    /// <summary>
    /// Read once when the class is initialized rather than on every access like LocalAssetsPath;
    /// the save thread builds its paths from this value.
    /// </summary>
    public static string staticLocalAssetsPath=LocalAssetsPath;
    public static string LocalAssetsPath
    {
        get { return UpManager.LocalAssetsPath; }
    }

    public static DLManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Files in progress; entries leave only through RemoveAll in Update or Clear in StopDownLoad.
    /// </summary>
    List<DownLoadFile> DownLoadList = new List<DownLoadFile>();

    /// <summary>
    /// Filled under lock in Update and drained one entry at a time by SaveDownloadFile on the save
    /// thread.
    /// </summary>
    List<DownLoadFile> SaveList = new List<DownLoadFile>();
    //添加
    public void Add(DownLoadFile file)
    {
        // Duplicate adds are ignored, so needSize counts each file once.
        if (!DownLoadList.Contains(file))
        {
            DownLoadList.Add(file);
            
            if (file.gameFile != null)
            {
                needSize += file.gameFile.fileSize;
            }
         }
    }



    public void Insert(DownLoadFile file, int index)
    {
        if (!DownLoadList.Contains(file))
        {
            // Unlike Add, this does not add to needSize; index must be between 0 and Count or
            // List.Insert throws.
            DownLoadList.Insert(index, file);
        } 
    }


	 public bool isStart = false;

    /// <summary>
    /// 开始下载
    /// </summary>
    public void StartDownLoad()
    {
        // With an empty list nothing happens and isStart is left unchanged.
        if (DownLoadList.Count > 0)
        {
            // needNum is the list size at this moment; files added later do not change it.
            needNum = DownLoadList.Count;
            isStart = true;
        }
    }

    /// <summary>
    /// 行走文件置顶
    /// </summary>
    /// <param name="filename">文件名</param>
    /// <returns>false 剧情文件已下载</returns>
    public bool PushLandFileToTop(string filename)
    {

        for (int i = 0; i < DownLoadList.Count; i++)
        {
            // Only the first entry whose configName matches is handled.
            if (DownLoadList[i].configName.Equals(filename))
            {
                if (DownLoadList[i].state == DownloadState.Waiting)
                {
                    var temp = DownLoadList[i];
                    
                    // Shifts the entries before i down one slot and puts the match at 0; for
                    // [A,B,C] with C at i=2 this gives [C,A,B]. A match already downloading is
                    // left where it is.
                    for (int j = i; j > 0 ; j--)
                    {
                        DownLoadList[j] = DownLoadList[j - 1];
                    }
                    DownLoadList[0] = temp;

                }

                // True means the name is still queued in some state; false includes files already
                // finished and removed from the list.
                return true;
            }
        }

        return false;
    }


    public bool FileIsInLoadList(string fileName)
    {
        for (int i = 0; i < DownLoadList.Count; i++)
        {
            if (DownLoadList[i].configName.Equals(fileName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 停止下载
    /// </summary>
    public void StopDownLoad()
    {
        isStart = false;

        // The downloads still in flight are dropped with the list, so their slots are released.
        for (int i = 0; i < DownLoadList.Count; i++)
        {
            if (DownLoadList[i].state == DownloadState.Downloading)
            {
                System.Threading.Interlocked.Decrement(ref QueueCount);
            }
        }
        // SaveList and the save thread are untouched, so writes already queued still go ahead.
        DownLoadList.Clear();
    }

    public int Count
    {
        get { return DownLoadList.Count; }
    }

     bool isConfig = false;

    /// <summary>
    /// Goes up per started download and down on an error, a successful write or local load, or, for
    /// queued saves, only when the background write succeeds.
    /// </summary>
    int QueueCount = 0;            //当前队列中数

	int needNum = 0;					// 需要下载文件总数

    int successNum = 0;                 // 成功下载数

    /// <summary>
    /// Sum of gameFile.fileSize over files passed to Add; downloadSize grows toward it as
    /// non-config files are written.
    /// </summary>
    int needSize = 0;                     // 需要下载的数量

    int downloadSize = 0;                   // 已下载完的数量

    void Update()
    {
        if (isStart && DownLoadList.Count > 0)
        {
            // Collects one line per non-config file written this frame, appended to the local file
            // list in one call at the end.
            string appendText = string.Empty;
            listIsOccupied = true;
            //开启队列下载
            for (int i = 0; i < DownLoadList.Count; i++)
            {
                DownLoadFile df = DownLoadList[i];
                if (df.state == DownloadState.Waiting)
                {

                    // Past the limit the file is not started this frame; resetting the counter
                    // lets a later frame begin a fresh round of four attempts.
                    if (df.retryTime > ReTryMax)
                    {                       
                        df.retryTime = 0;

                        // 普通资源不弹出网络错误提示,配置文件/地图/LUA模块弹出网络错误提示
                        if (df.hotType != HotType.ORTHER)
                        {                            
                            // The tip shows only when the LoadTips instance exists and its
                            // checkobj is active in the hierarchy.
                            if (LoadTips.instance != null && LoadTips.instance.checkobj.activeInHierarchy)
                            {
                                LoadTips.instance.ShowNetError("리소스를 다운 받을 수 없습니다. 네트워크 상태를 확인하세요.");
                            }
                        }
                    }
                    else if (QueueCount < CountMax)
                    {
                        // Files are started in list order until the cap is reached; the rest wait
                        // for a later frame once slots are freed.
                        df.StartDownload();
                        System.Threading.Interlocked.Increment(ref QueueCount);
                    }
                }
            }

            //下载完成
            for (int i = 0; i < DownLoadList.Count; i++)
            {
                DownLoadFile df = DownLoadList[i];
                // A Downloading file with no www yet is skipped and checked again next frame.
                if (df.state == DownloadState.Downloading && df.www != null && df.www.isDone)
                {
                    if (!string.IsNullOrEmpty(df.www.error))
                    {
                        // On an error the file returns to Waiting with its slot released, so the
                        // first loop retries it in a later frame.
                        df.retryTime++;
                        df.state = DownloadState.Waiting;
                        System.Threading.Interlocked.Decrement(ref QueueCount);
                    }
                    else
                    {
                        if (!df.isConfig)
                        {
                            // If this write fails, the state stays Downloading with www done, so
                            // the next frame tries the write again.
                            bool isWritefile=FileApp.WriteFileToDisk(LocalAssetsPath + df.gameFile.filename, df.www.bytes);

                            if (isWritefile)
                            {
                                df.state = DownloadState.Success;

                                // One line per file: filename,md5text,fileSize,useLocal.
                                appendText += string.Format("{0},{1},{2},{3}\n",
                                df.gameFile.filename, df.gameFile.md5text, df.gameFile.fileSize, df.gameFile.useLocal);

                                System.Threading.Interlocked.Decrement(ref QueueCount);
                                System.Threading.Interlocked.Increment(ref successNum);
                                downloadSize += df.gameFile.fileSize;

                                if (df.hotType != HotType.ORTHER) // 如果是地图/LUA模块文件
                                {
                                    LoadConfigManager.Instance.FileDownLoadSuc(df);
                                }


                            }
                        }
                        else
                        {
                            if (!df.LoadLocal)
                            {
                                if (df.hotType != HotType.ORTHER) // 如果是地图/LUA模块文件 异步拼接路径存储，准确存储后通知管理器
                                {                                    
                                    // Marked Success now so RemoveAll drops it this frame, yet its
                                    // slot stays taken until the save thread writes it and
                                    // decrements QueueCount.
                                    df.state = DownloadState.Success;

                                    // 存储下载到的文件
                                    lock (SaveList)
                                    {
                                        JoinSaveList(df);
                                    }
                                }
                                else // 如果是配置文件 同步拼接路径存储
                                {
                                    // ORTHER config files are written synchronously; saveFile
                                    // releases the slot only when the write succeeds.
                                    saveFile(df);
                                }
                            }
                            else // 本地读取的话则不用存储该文件 直接设为成功 
                            {
                                df.state = DownloadState.Success;

                                System.Threading.Interlocked.Decrement(ref QueueCount);
                                System.Threading.Interlocked.Increment(ref successNum);

                                if (df.hotType != HotType.ORTHER) // 如果是地图/LUA模块文件通知管理器开始加载
                                {
                                    LoadConfigManager.Instance.FileDownLoadSuc(df);
                                }
                            }

                            // 文件下载完并存储后是否执行回调
                            if (df.doAction != null)
                            {
                                // Runs on every pass through this branch, whatever the save
                                // result, with the raw response bytes.
                                df.doAction(df.www.bytes);
                            }
                        }
                    }
                }
            }


            // Removal happens after both loops so the indices used while iterating stay valid.
            DownLoadList.RemoveAll(d => d.state == DownloadState.Fail || d.state == DownloadState.Success); // 移除加载成功过和失败的文件

            if (DownLoadList.Count == 0)
            {
                // Later frames then skip all work until StartDownLoad sets isStart again.
                isStart = false;
            }

            if (!string.IsNullOrEmpty(appendText))
            {
                FileApp.AppendTextToFile(UpManager.LocalAssetsPath + UpManager.LocalFileListName, appendText);
            }

            listIsOccupied = false;
        }
    }

   

   
    /// <summary>
    /// On a failed write the miss is logged and the file stays Downloading, so Update calls
    /// saveFile again on the next frame.
    /// </summary>
    void saveFile(DownLoadFile file)
    {
        bool isWritefile = FileApp.WriteFileToDisk(LocalAssetsPath+file.configName, file.www.bytes);
        
        if (isWritefile)
        {
            file.state = DownloadState.Success;

            System.Threading.Interlocked.Decrement(ref QueueCount);
            System.Threading.Interlocked.Increment(ref successNum);

            isConfig = true;
        }
        else
        {
            AssetBundles.AssetBundleManagerNew.WriteMissAseets(file.configName, "写入失败");
        }
    }
    
    System.Threading.Thread saveFileThread;

    public void StartSaveThread()
    {
        if (saveFileThread == null)
        {
            // Only one save thread is created; later calls do nothing while the field is set.
            saveFileThread = new System.Threading.Thread(new System.Threading.ThreadStart(SaveDownloadFile));
            saveFileThread.Start();
        }
    }

    public void StopSaveThread()
    {
        if (saveFileThread != null)
        {
            // The field is not cleared, so StartSaveThread will not create another thread after
            // this.
            saveFileThread.Abort();
        }
    }

    public void JoinSaveList(DownLoadFile file) // 下载到的文件数据缓存
    {
        file.data = file.www.bytes;

        SaveList.Add(file);
    }

    private void SaveDownloadFile()
    {
        while (true)
        {
            // Each pass writes index 0 and then removes it, in FIFO order; a failed write is
            // removed without releasing its slot or notifying.
            while (SaveList.Count > 0) // 如果有待以存储的文件 则加锁后以线程方式不断存储文件
            {
                lock (SaveList)
                {
                    bool isWritefile = FileApp.WriteFileToDisk(staticLocalAssetsPath + SaveList[0].configName, SaveList[0].data);

                    if (isWritefile)
                    {
                        // These counters are also changed by Update on the main thread, so each
                        // change is atomic.
                        System.Threading.Interlocked.Decrement(ref QueueCount);
                        System.Threading.Interlocked.Increment(ref successNum);

                        isConfig = true;

                        // This callback runs on the save thread, not on Unity's main thread.
                        LoadConfigManager.Instance.FileDownLoadSuc(SaveList[0]); // 通知配置管理器 地图/LUA模块 文件已经成功下载
                    }

                    SaveList.RemoveAt(0);

                }
            }

            // Polls every 500 ms when idle, so a queued file may wait up to about that long before
            // its write starts.
            System.Threading.Thread.Sleep(500);
        }
    }
}
