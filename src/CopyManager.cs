/*
 * Queues CopyFile jobs and drives them from Update. Add collects files, StartCopy records how many
 * must finish and sets isStart, and each frame up to CountMax waiting files are started, finished
 * ones are checked through their www request, and settled files are removed. Successful files are
 * written locally by CopyFile.Copy and reported to LoadTips; failed ones are only logged. When the
 * success count reaches the target or the list empties, LoadConfigManager's version check runs and
 * StopDownLoad clears the queue.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 拷贝管理
/// </summary>
public class CopyManager : MonoBehaviour
{

    //同时启动拷贝数量
    public static int CountMax = 100;

    //重试次数
    static int ReTryMax = 3;

    /// <summary>
    /// Set in Awake from this object's own component; null until some CopyManager has awoken.
    /// </summary>
    private static CopyManager _instance;

    //下载文件列表
    private List<CopyFile> CopyList = new List<CopyFile>();

    //是否开始下载
    public bool isStart = false;

    /// <summary>
    /// Files currently copying: raised when a file starts and lowered when it succeeds or fails,
    /// capping concurrent copies at CountMax.
    /// </summary>
    private int QueueCount = 0;

    public static string LocalAssetsPath
    {
        get { return UpManager.LocalAssetsPath; }
    }

    public static CopyManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this.GetComponent<CopyManager>();
    }

    /// <summary>
    /// 添加文件
    /// </summary>
    public void Add(CopyFile file)
    {
        // Duplicates, as judged by List.Contains, are dropped so a file is not queued twice.
        if (!CopyList.Contains(file))
        {
            CopyList.Add(file);
        }
    }

    /// <summary>
    /// 需要拷贝列表
    /// </summary>
    private int needNum = 0;

    /// <summary>
    /// 已经完成的拷贝
    /// </summary>
    private int successNum = 0;

    /// <summary>
    /// 需要拷贝的大小
    /// </summary>
    private int needSize = 0;

    /// <summary>
    /// 开始拷贝 
    /// </summary>
    public void StartCopy()
    {
        if (CopyList.Count > 0)
        {
            // needNum is a snapshot of the queue size; files added later are still copied but do
            // not raise the target. An empty queue leaves isStart false, so nothing runs.
            needNum = CopyList.Count;
            curCopyNum = 0;
            isStart = true;
        }
    }

    /// <summary>
    /// 停止拷贝
    /// </summary>
    public void StopDownLoad()
    {
        // Counters are not reset here; StartCopy resets them on the next run.
        isStart = false;
        CopyList.Clear();
    }


    /// <summary>
    /// 未拷贝文件数量
    /// </summary>
    public int Count
    {
        get { return CopyList.Count; }
    }

    /// <summary>
    /// 是否有配置更新
    /// </summary>
    private bool isConfig = false;

    /// <summary>
    /// 拷贝完成数量
    /// </summary>
    private int curCopyNum = 0;

    void Update()
    {
        // Example: three files queued, one fails and two succeed; curCopyNum stops at 2 of 3, but
        // the list is empty after removal, so the next frame takes the else branch and completes
        // anyway.
        if (curCopyNum < needNum && isStart && CopyList.Count > 0)
        {

            #region 提取队列中的内容开始下载
            string saveCopy = string.Empty;
            for (int i = 0; i < CopyList.Count; i++)
            {
                CopyFile item = CopyList[i];
                // 如果是等待拷贝
                if (item.state == CopyState.Waiting && QueueCount < CountMax)
                {
                    item.StartCopy();
                    QueueCount++;
                }
            }
            #endregion

            #region 判断是拷贝是否完成，或者失败
            //判断是拷贝是否完成，或者失败
            for (int i = 0; i < CopyList.Count; i++)
            {
                CopyFile item = CopyList[i];

                // A file with no request yet, or whose request is not done, is left for a later
                // frame.
                if (item.state == CopyState.Copying && item.www != null && item.www.isDone)
                {
                    //完成后 
                    if (!string.IsNullOrEmpty(item.www.error))
                    {
                        Debug.LogError(string.Format("文件错误{0} ~ {1}", item.fileName, item.www.error));

                        item.state = CopyState.Fail;
                        QueueCount--;
                        continue;
                    }
                    else
                    {
                        item.state = CopyState.Success;
                        QueueCount--;
                        successNum++;

                        //拷贝到本地目录
                        item.Copy();

                        curCopyNum++;
                        // Progress counts only successes against needNum, so failures leave it
                        // short of full.
                        LoadTips.instance.UpdateStep(curCopyNum, needNum);
                    }
                }
            }
            #endregion

            //移除已经完成
            CopyList.RemoveAll(d => d.state == CopyState.Fail || d.state == CopyState.Success);

            if (!string.IsNullOrEmpty(saveCopy))
            {
                FileApp.AppendTextToFile(UpManager.LocalAssetsPath + UpManager.LocalFileListName, saveCopy);
            }
        }
        else if ((curCopyNum >= needNum || CopyList.Count == 0) && isStart )
        {
           
            Debug.LogError("拷贝完成");
            // The version check runs before StopDownLoad clears isStart, so this branch runs once
            // per StartCopy.
            LoadConfigManager.Instance.CheckVersion();
            StopDownLoad();
        }
    }

}
