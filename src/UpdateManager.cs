/*
 * Runs the hot-update flow from a scene object. Start fills a shared StepInfor, builds four
 * UpdateStep_Base steps and runs the first one. The steps report back through static events that
 * set the asset host, the version numbers, the current step and the file list. Update pumps
 * DownloadFilesManager every frame, and ShowUI redraws the bars and labels for currentStep. When
 * downloading ends, AllCompleted either writes the new version number and file list and shows the
 * announcement, or offers a retry on the next host. Every event subscribed in Start is removed
 * again in OnDestroy.
 */
using AssetBundles;
using Ionic.Zlib;
using LitJson;
using Mogo.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 更新器
/// </summary>
public class UpdateManager : MonoBehaviour
{
    public bool copyStreamingAssets = true;
    public bool IsObb = false;
    public bool copyRRFromLocal = false;

    /// <summary>
    /// 资源服务器地址
    /// </summary>
    public string assetIp = "192.168.1.139";
    /// <summary>
    /// The three hosts that resServerPath picks from by assetIpCurrentIndex;
    /// ChangeAssetIpAndTryAgain wraps the index with a fixed modulo 3, so the array must hold at
    /// least three entries.
    /// </summary>
    public string[] resAssetIp = new string[3]{ "192.168.1.139/rxjh", "192.168.1.139/rxjh_two", "192.168.1.139/rxjh_three" };
    /// <summary>
    /// Static, so the chosen index outlives the scene reload that ChangeAssetIpAndTryAgain
    /// triggers, and each retry moves on to the next host.
    /// </summary>
    public static int assetIpCurrentIndex = 0;

    /// <summary>
    /// Persistent folder that receives version.txt, rr.dat and CurDownLoad.txt; the parts are
    /// joined by plain concatenation, so any separator has to come from ABDir and the file names.
    /// </summary>
    string LocalAssetsPath { get { return Application.persistentDataPath + AssetBundleManager.ABDir; } }
    /// <summary>
    /// Both streaming-asset properties return the same string; the step list receives them
    /// separately through StepInfor.
    /// </summary>
    string StreamingAssetsPath { get { return Application.streamingAssetsPath + AssetBundleManager.ABDir; } }
    string StreamingAssetsDirectoryPath { get { return Application.streamingAssetsPath + AssetBundleManager.ABDir; } }
    /// <summary>
    /// Built from the indexed host list, whereas ServerPath below uses assetIp, which SetAssetIp
    /// overwrites once the GetIp step reports.
    /// </summary>
    public string resServerPath { get { return "http://" + resAssetIp[assetIpCurrentIndex] + AssetBundleManagerNew.AssetBundleDir; } }

    /// <summary>
    /// Base address for the file downloads and for the channel announcement config.
    /// </summary>
    public string ServerPath { get { return "http://" + assetIp + AssetBundles.AssetBundleManagerNew.AssetBundleDir; } }

    string gameConfigName = "GameConfig.txt";
    [SerializeField]
    string channelDir = "Channels/normal";

    /// <summary>
    /// With the defaults this yields "Channels/normal/GameConfig.txt"; the same path is passed to
    /// every step's Operation.
    /// </summary>
    public string GameConfigPath { get { return ChannelDir + "/" + gameConfigName; } }

    public string ChannelDir
    {
        get { return channelDir; }
        set { channelDir = value; }
    }

    string VersionNumberFileName = "version.txt";

    string LocalVersionFileName = "rr.dat";

    string CurDownLoadFileInfor = "CurDownLoad.txt";

    [HideInInspector]
    public List<GameFileVersionConfig> waitingUpdateFileList = new List<GameFileVersionConfig>();

    [HideInInspector]
    public List<GameFileVersionConfig> CompletedFileList = new List<GameFileVersionConfig>();


    /// <summary>
    /// When false, WriteCurDownLoadInforFileToDisk still debug-logs but appends nothing to
    /// CurDownLoad.txt.
    /// </summary>
    [SerializeField]
    bool Bl_LogCurDownFile = true;

    public UILabel currentProgressLabel;
    public UILabel totalProgressLabel;
    public UIProgressBar UpdateProgressBar;
    public UIProgressBar UpdateProgressBarChild;
    public UILabel TipsLabel;
    public GameObject Runner;
    public StepInfor stepInfor;
    public DownloadFilesManager downloadManager;
    /// <summary>
    /// Assigned in Awake; the static retry lambda in AllCompleted reaches the live manager through
    /// it.
    /// </summary>
    public static UpdateManager Instance;
    /// <summary>
    /// Copied into stepInfor once in Start, so later changes through ReleaseVersion do not reach
    /// the steps.
    /// </summary>
    [SerializeField]
    int releaseVersion = 1;

    /// <summary>
    /// 热更步骤
    /// </summary>
    UpdateStep_Base.Step currentStep;

    /// <summary>
    /// Reported by the CheckVersionNum step; shown in the download title and written to version.txt
    /// on success.
    /// </summary>
    int serverVersionNumber = 0;
    int localVersionNumber = 0;
    int totalUpdateFileSize = 0;
    /// <summary>
    /// Kept from StartDownLoadFiles so WriteVersionFileToDisk can rewrite rr.dat with the server's
    /// full list, not just the downloaded files.
    /// </summary>
    GameFileVersionConfig[] serverFilesInfor;

    string apkUrl;

    List<UpdateStep_Base> updateStepsList;


    public int ReleaseVersion
    {
        get { return releaseVersion; }
        set { releaseVersion = value; }
    }

    /// <summary>
    /// Three-column header of rr.dat; the CurDownLoad record instead uses a four-column header that
    /// adds useLocal.
    /// </summary>
    string head = "filename,md5text,fileSize\n";

    public GameObject AnounceMent;
    public UILabel AnounceMentContent;
    public UILabel[] ButtonLable;
    /// <summary>
    /// Filled by ShowAnouncement from the announcement JSON; content is indexed through the clicked
    /// button's name.
    /// </summary>
    public string[] title;
    public string[] content;


    /// <summary>
    /// Awake runs before Start and before the first Update, so downloadManager exists before any
    /// step can start a download or Update pumps it.
    /// </summary>
    void Awake()
    {
        Instance = this;
        downloadManager = new DownloadFilesManager();
        downloadManager.InitState(LocalAssetsPath, StreamingAssetsPath, CurDownLoadFileInfor);
    }

    /// <summary>
    /// Default announcement address, replaced by the AnouncementUrl value whenever the channel
    /// config provides one.
    /// </summary>
    public static string anounceMentPath = "http://announce.example/uploads/anouncement.txt";
    // Use this for initialization
    void Start()
    {
        PlatformSdkManager.Instance.SDKEventPoint("Game_Update_Start");
        // Subscriptions are made before getIp.Operation runs at the end of Start, so reports from
        // the first step are not lost; both the steps' and the downloader's completion events end
        // in AllCompleted.
        UpdateStep_Base.Event_CurStepInfor += SetCurStep;
        UpdateStep_Base.Event_AllComplete += AllCompleted;
        DownloadFilesManager.Event_AllComplete += AllCompleted;
        UpdateStep_Base.Event_SkipToStep += KipToStep;
        UpdateStep_GetIp.Event_SetAssetIp += SetAssetIp;
        UpdateStep_CheckVersionNum.Event_SetServerVersionNum += SetServerVersionNum;
        UpdateStep_CheckVersionNum.Event_SetLocalVersionNum += SetLocalVersionNum;
        UpdateStep_GetIp.Event_SetApkUrl += SetApkUrl;
        UpdateStep_CompareAndLoadFiles.Event_LoadingFiles += StartDownLoadFiles;

        // Order is GetIp, LoadPlatform, CheckVersionNum, CompareAndLoadFiles; KipToStep searches
        // this list by CurStep to start the next step.
        updateStepsList = new List<UpdateStep_Base>();

        // Must be stored through InitState before any step runs, because the steps read the static
        // UpdateStep_Base.StepInfor, for example for ABDir in ServerPath.
        stepInfor = new StepInfor();
        stepInfor.LocalAssetsPath = LocalAssetsPath;
        stepInfor.StreamingAssetsPath = StreamingAssetsPath;
        stepInfor.StreamingAssetsDirectoryPath = StreamingAssetsDirectoryPath;
        stepInfor.ABDir = AssetBundles.AssetBundleManagerNew.AssetBundleDir;
        stepInfor.ReleaseVersion = ReleaseVersion;
        stepInfor.Mono = this;
        stepInfor.VersionNumberFileName = VersionNumberFileName;
        stepInfor.CurDownLoadFileInfor = CurDownLoadFileInfor;
        stepInfor.head = head;
        UpdateStep_Base.InitState(stepInfor);

        UpdateStep_GetIp getIp = new UpdateStep_GetIp();
        updateStepsList.Add(getIp);
        UpdateStep_LoadPlatform LoadPlatform = new UpdateStep_LoadPlatform();
        updateStepsList.Add(LoadPlatform);
        UpdateStep_CheckVersionNum checkVersionNum = new UpdateStep_CheckVersionNum();
        updateStepsList.Add(checkVersionNum);
        UpdateStep_CompareAndLoadFiles compearAndLoadFiles = new UpdateStep_CompareAndLoadFiles();
        updateStepsList.Add(compearAndLoadFiles);

        // Only the first step is started here; every later step is started through
        // Event_SkipToStep and KipToStep.
        getIp.Operation(GameConfigPath, assetIp);
    }

    // Update is called once per frame
    void Update()
    {
        downloadManager.Update();
        ShowUI();
    }

    void OnDestroy()
    {
        UpdateStep_Base.Event_CurStepInfor -= SetCurStep;
        UpdateStep_Base.Event_AllComplete -= AllCompleted;
        DownloadFilesManager.Event_AllComplete -= AllCompleted;
        UpdateStep_Base.Event_SkipToStep -= KipToStep;
        UpdateStep_GetIp.Event_SetAssetIp -= SetAssetIp;
        UpdateStep_CheckVersionNum.Event_SetServerVersionNum -= SetServerVersionNum;
        UpdateStep_CheckVersionNum.Event_SetLocalVersionNum -= SetLocalVersionNum;
        UpdateStep_GetIp.Event_SetApkUrl -= SetApkUrl;
        UpdateStep_CompareAndLoadFiles.Event_LoadingFiles -= StartDownLoadFiles;
    }

    /// <summary>
    /// Runs every frame and picks the UI for currentStep, which SetCurStep or AllCompleted sets.
    /// </summary>
    void ShowUI()
    {
        switch (currentStep)
        {
            case UpdateStep_Base.Step.LoadPlatform:
                UpdateProgressBar.gameObject.SetActive(true);
                UpdateProgressBarChild.gameObject.SetActive(false);
                // Clears a bar left full by an earlier stage before showing package progress.
                if (UpdateProgressBar.value >= 1)
                {
                    UpdateProgressBar.value = 0;
                }
                // Raises the total to the current size so the ratio never exceeds 1; for example,
                // 5242880 of 10485760 bytes shows "5.00 MB/10.00 MB" and a bar value of 0.5.
                platTotalSize = curPlatLoadSize <= platTotalSize ? platTotalSize : curPlatLoadSize;
                string sizePro = "";
                sizePro += (curPlatLoadSize / 1024.0f / 1024.0f).ToString("f2") + " MB/"
                    + (platTotalSize / 1024.0f / 1024.0f).ToString("f2") + " MB";
                ShowTotalProgressLabel("进度：" + sizePro);
                UpdateProgressBar.value = curPlatLoadSize * 1.0f / platTotalSize;
                if (UpdateProgressBar.value >= 1)
                {
                    UpdateProgressBarChild.value = 1;
                }
                Runner.SetActive(false);
                ShowCurrentProgressLabel("正在下载安装包...");
                break;
            case UpdateStep_Base.Step.CheckVersionNumber:
                UpdateProgressBar.gameObject.SetActive(false);
                ShowCurrentProgressLabel("检测版本号...");
                ShowTotalProgressLabel(string.Empty);
                break;
            case UpdateStep_Base.Step.GetServerIp:
                Runner.SetActive(true);
                ShowCurrentProgressLabel("检查服务器档更新...");
                ShowTotalProgressLabel(string.Empty);
                break;
            case UpdateStep_Base.Step.CompareAndLoadFiles:
                ShowCurrentProgressLabel("正在对比服务器资源");
                ShowTotalProgressLabel(string.Empty);
                break;
            case UpdateStep_Base.Step.WaitForDownLoadFiles:
                ShowCurrentProgressLabel(string.Empty);
                ShowTotalProgressLabel(string.Empty);
                Runner.SetActive(false);
                break;
            case UpdateStep_Base.Step.DownLoadFiles:
                // With local 3 and server 5 this reads "1.3" and "1.5"; [00ff00] is an NGUI colour
                // tag for the rest of the text.
                string title = "当前资源版本:1." + localVersionNumber + "    [00ff00]最新资源版本:1." + serverVersionNumber;
                ShowDownLoadProgress(title);
                break;
            // Disabling the component stops Update, so neither downloadManager.Update nor ShowUI
            // run again.
            case UpdateStep_Base.Step.End:
                Runner.SetActive(false);
                this.enabled = false;
                break;
        }
    }

    /// <summary>
    /// Also forwards the URL to UpdateStep_LoadPlatform's static setter, which that step reads.
    /// </summary>
    void SetApkUrl(string apkUrl)
    {
        this.apkUrl = apkUrl;
        UpdateStep_LoadPlatform.SetApkUrl(this.apkUrl);
    }
    int totalFileSize = 0;
    int currentCompletedFileSize = 0;
    int totalFileCounrt = 0;
    int downLoadedFileCount = 0;
    float tempValue = 0;
    StringBuilder currentDownloadingFileInfo;
    int curPlatLoadSize = 0;
    public void ShowDownLoadProgress(string title)
    {
        totalFileSize = 0;
        currentCompletedFileSize = 0;
        totalFileCounrt = 0;
        downLoadedFileCount = 0;
        currentDownloadingFileInfo = new StringBuilder();
        currentDownloadingFileInfo.Append(title);
        for (int i = 0; i < downloadManager.downloadingFiles.Count; i++)
        {
            DownloadFilesManager.DownloadFile downloadFile = downloadManager.downloadingFiles[i];
            int tempDownLoadedSize = 0;
            if (downloadFile.www != null)
            {
                tempDownLoadedSize += (int)(downloadFile.gameFile.fileSize * downloadFile.www.progress);
            }
            else
            {
                tempDownLoadedSize += (downloadFile.state == DownloadFilesManager.DownloadState.Success) ? downloadFile.gameFile.fileSize : 0;
            }
        }
        for (int i = 0; i < downloadManager.totalDownloadFiles.Count; i++)
        {
            DownloadFilesManager.DownloadFile file = downloadManager.totalDownloadFiles[i];
            totalFileSize += file.gameFile.fileSize;
            if (file.www != null)
            {
                currentCompletedFileSize += (int)(file.gameFile.fileSize * file.www.progress);
            }
            else
            {
                currentCompletedFileSize += file.state == DownloadFilesManager.DownloadState.Success ? file.gameFile.fileSize : 0;
            }
        }
        // The shown count of finished files comes from the manager's own counter, not from the
        // states summed above.
        totalFileCounrt = downloadManager.totalDownloadFiles.Count;
        downLoadedFileCount = downloadManager.downLoadedFileCount;
        if (!UpdateProgressBar.gameObject.activeSelf)
        {
            UpdateProgressBar.gameObject.SetActive(true);
        }
        ShowTotalProgressLabel(currentDownloadingFileInfo.ToString());
        ShowCurrentProgressLabel("正在更新资源文件："
            + "[fe9b00]"
            + (currentCompletedFileSize / 1024.0f / 1024.0f).ToString("f2") + " MB/" + (totalFileSize / 1024.0f / 1024.0f).ToString("f2") + " MB"
            + "[-]"
            + "(" + downLoadedFileCount + "/" + totalFileCounrt + ")");
        // The child bar is only an activity indicator: it wraps to 0 when full and grows by a
        // random step.
        if (UpdateProgressBarChild.value >= 1)
        {
            UpdateProgressBarChild.value = 0;
        }
        // Random.Range with ints excludes the upper bound, so the step is 0.13 to 0.49.
        tempValue = UnityEngine.Random.Range(13, 50) * 0.01f;
        // The comparison runs before the main bar is updated, so the child only advances on frames
        // where the total grew since the last frame.
        UpdateProgressBarChild.value += (currentCompletedFileSize * 1.0f / totalFileSize > UpdateProgressBar.value) ? tempValue : 0;
        UpdateProgressBar.value
            = currentCompletedFileSize * 1.0f / totalFileSize;
        if (UpdateProgressBar.value >= 1)
        {
            UpdateProgressBarChild.value = 1;
        }
    }

    public void SetServerVersionNum(int Num)
    {
        this.serverVersionNumber = Num;
    }

    public void SetLocalVersionNum(int Num)
    {
        this.localVersionNumber = Num;
    }

    /// <summary>
    /// Starts the first listed step whose CurStep matches the request and passes it the current
    /// assetIp; when nothing matches, or before Start built the list, nothing happens.
    /// </summary>
    public void KipToStep(UpdateStep_Base.Step step)
    {
        if (updateStepsList == null)
            return;

        for (int i = 0; i < updateStepsList.Count; i++)
        {
            if (updateStepsList[i].CurStep == step)
            {
                updateStepsList[i].Operation(GameConfigPath, assetIp);
                break;
            }
        }
    }

    /// <summary>
    /// The download uses ServerPath, which is built from the host SetAssetIp stored, not from
    /// resServerPath.
    /// </summary>
    public void StartDownLoadFiles(GameFileVersionConfig[] serverFilesInfor, List<GameFileVersionConfig> waitingUpdateFileList)
    {
        PlatformSdkManager.Instance.SDKEventPoint("Game_Update_Start_Download");
        this.serverFilesInfor = serverFilesInfor;
        downloadManager.StartDownload(waitingUpdateFileList, ServerPath);
    }

    /// <summary>
    /// Besides driving ShowUI, each step change sends an SDK event named after the step.
    /// </summary>
    public void SetCurStep(UpdateStep_Base.Step currentStep)
    {
        this.currentStep = currentStep;
        PlatformSdkManager.Instance.SDKEventPoint("Game_Update_Step_" + currentStep);
        LoggerHelper.Info("UpateManager--->SetCurStep()====>currentStep:" + currentStep, true);
    }
    /// <summary>
    /// Static hook that SetAssetIp invokes after every host change; it may be null.
    /// </summary>
    public static Action GetAssetIpCallBack;
    public void SetAssetIp(string assetIp)
    {
        this.assetIp = assetIp;
        GameData.AssetIp = assetIp;
        if (GetAssetIpCallBack != null)
        {
            GetAssetIpCallBack();
        }
    }


    /// <summary>
    /// Appends one record for a file to CurDownLoad.txt in the persistent folder.
    /// </summary>
    public void WriteCurGameFileVersionConfigInfor(GameFileVersionConfig gameFileVersionConfig)
    {
        string str_path = LocalAssetsPath + CurDownLoadFileInfor;
        WriteCurGameFileVersionConfigInfor(str_path, gameFileVersionConfig);
    }

    /// <summary>
    /// 记录整个更新过程 包括已经删除和增加的资源文件
    /// </summary>
    /// <param name="str_path"></param>
    /// <param name="gameFileVersionConfig"></param>
    void WriteCurGameFileVersionConfigInfor(string str_path, GameFileVersionConfig gameFileVersionConfig)
    {
        if (string.IsNullOrEmpty(str_path))
        {
            LoggerHelper.Error("UpdateManager-->WriteCurGameFileVersionConfigInfor==>str_path:" + str_path, true);
            return;
        }
        if (gameFileVersionConfig == null)
        {
            LoggerHelper.Error("UpdateManager-->WriteCurGameFileVersionConfigInfor==>gameFileVersionConfig==null", true);
            return;
        }
        string content = string.Empty;
        // The header is written only when the file is new, so later appends add data rows only; a
        // row looks like "a.unity3d,<md5>,2048,False", since a bool prints as True or False.
        if (!File.Exists(str_path))
        {
            string head = "filename,md5text,fileSize,useLocal\n";
            content += head;
        }
        content += string.Format("{0},{1},{2},{3}\n", gameFileVersionConfig.filename, gameFileVersionConfig.md5text, gameFileVersionConfig.fileSize, gameFileVersionConfig.useLocal);

        WriteCurDownLoadInforFileToDisk(str_path, content);
    }

    /// <summary>
    /// 写当前下载到磁盘
    /// </summary>
    /// <param name="content"></param>
    void WriteCurDownLoadInforFileToDisk(string str_path, string content)
    {
        // Logged before the flag check, so the content shows in the console even when writing to
        // disk is turned off.
        Debug.Log("UpdateManager--->WriteCurDownLoadInforFileToDisk()===>str_path:" + str_path + "==>content:" + content);

        if (Bl_LogCurDownFile == false)
            return;

        if (string.IsNullOrEmpty(str_path))
        {
            LoggerHelper.Error("UpdateManager-->WriteCurDownLoadInforFileToDisk==>str_path:" + str_path, true);
            return;
        }

        try
        {
            // FileMode.Append creates a missing file but not a missing directory, so the directory
            // is handled first.
            UtilityTools.CheckDirectory(Path.GetDirectoryName(str_path));

            FileStream fileStream = new FileStream(str_path, FileMode.Append);
            StreamWriter stream = new StreamWriter(fileStream);
            stream.Write(content);
            stream.Close();
            fileStream.Dispose();
            fileStream.Close();
        }
        catch (Exception ex)
        {
            LoggerHelper.Except(ex);
        }
    }

    /// <summary>
    /// Reached from both the step and the downloader completion events; setting End first means the
    /// next ShowUI disables this component.
    /// </summary>
    public void AllCompleted(bool allOk)
    {
        currentStep = UpdateStep_Base.Step.End;
        string curDownLoadFileInforFilePath = LocalAssetsPath + CurDownLoadFileInfor;
        if (allOk)
        {
            string str_showLogContent = "=================================>allOk:" + allOk + "===========>time:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + "\n";
            WriteCurDownLoadInforFileToDisk(curDownLoadFileInforFilePath, str_showLogContent);
            LoggerHelper.Info("Write Version To Disk: " + serverVersionNumber, true);
            // On success the new version number is written first and then rr.dat with the server
            // file list.
            UtilityTools.WriteFileToDisk(LocalAssetsPath + VersionNumberFileName, serverVersionNumber.ToString());
            WriteVersionFileToDisk();
            UpdateProgressBar.gameObject.SetActive(false);

            ShowCurrentProgressLabel("更新完成,载入资源..");
            ShowTotalProgressLabel(string.Empty);
            // The announcement coroutine starts only after preloading calls back.
            PreloadObjectManager.Instance.StartPreloadObject(() =>
            {
                StartCoroutine(ShowAnouncement(true));
            });
            PlatformSdkManager.Instance.SDKEventPoint("Game_Update_OK");
        }
        else
        {
            ShowCurrentProgressLabel("更新失败");
            ShowTotalProgressLabel(string.Empty);
            string str_erLog = "没有全部下载";

            string str_showLogContent = "=================================>allOk:" + allOk + "===========>time:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + "\n";
            WriteCurDownLoadInforFileToDisk(curDownLoadFileInforFilePath, str_showLogContent);

            LoggerHelper.Info("UpdateManager-->AllCompleted()===>allOk:" + allOk, true);
            string title = "更新失败";
            string content = "更新失败，请稍后重试。";
            string confirmText = "重试";
            // Created once and cached in a static; it reads Instance at call time, so after a
            // reload it acts on whichever manager is current.
            if (wy == null)
            {
                wy = () => { Instance.ChangeAssetIpAndTryAgain(); };
            }
            ShowConfirm(title, content, confirmText, wy, str_erLog);
            PlatformSdkManager.Instance.SDKEventPoint("Game_Update_Fail");
        }
    }

    static Action wy;

    /// <summary>
    /// Makes two requests in a row: the channel's Anouncement.txt, a JSON object whose
    /// AnouncementUrl gives the real address, and then that address, a JSON array of entries with
    /// type and anouncement_content. A network error, empty text or bad JSON at either stage loads
    /// LoginStep instead. When isShow is false both requests are skipped and the panel is hidden.
    /// </summary>
    IEnumerator ShowAnouncement(bool isShow)
    {
        if (isShow)
        {
            // The random query, 1 to 999, changes the URL so a cached copy is less likely to be
            // returned.
            string url = ServerPath + ChannelDir + "/Anouncement.txt?" + UnityEngine.Random.Range(1, 1000);
            WWW www1 = new WWW(url);
            yield return www1;
            if (www1.error != null)
            {
                www1.Dispose();
                www1 = null;
                Application.LoadLevelAsync("LoginStep");
                yield break;
            }
            string text = www1.text;
            if (text == string.Empty)
            {
                if (www1.assetBundle != null) { www1.assetBundle.Unload(false); }
                Application.LoadLevelAsync("LoginStep");
                yield break;
            }
            if (www1.assetBundle != null) { www1.assetBundle.Unload(false); }
            www1.Dispose();
            www1 = null;

            JsonData urlText = null;
            try
            {
                urlText = JsonMapper.ToObject(text);
            }
            catch (Exception ex)
            {
                LoggerHelper.Except(ex);
                Application.LoadLevelAsync("LoginStep");
                yield break;
            }
            if (UtilityTools.JsonDataContainsKey(urlText, "AnouncementUrl"))
            {
                anounceMentPath = (string)urlText["AnouncementUrl"];
            }
            else
            {
                Debug.LogError("AnouncementUrl IsNot Exist " + url);
                Application.LoadLevelAsync("LoginStep");
            }
            string path = anounceMentPath;
            WWW www = new WWW(path);
            // Polls isDone each frame, which waits the same way as yielding the WWW itself.
            while (!(www.isDone))
            {
                yield return null;
            }
            if (www.error != null)
            {
                Debug.LogError("download announcement + " + www.error.ToString());
                www.Dispose();
                www = null;
                Application.LoadLevelAsync("LoginStep");
                yield break;
            }
            string tempText = www.text;
            if (tempText == string.Empty)
            {
                if (www.assetBundle != null) { www.assetBundle.Unload(false); }
                Application.LoadLevelAsync("LoginStep");
                yield break;
            }
            if (www.assetBundle != null) { www.assetBundle.Unload(false); }
            www.Dispose();
            www = null;
            try
            {
                JsonData DataText = JsonMapper.ToObject(tempText);
                // Arrays are sized from the JSON array; two entries fill title[0..1] and
                // content[0..1].
                title = new string[DataText.Count];
                content = new string[DataText.Count];
                for (int i = 0; i < DataText.Count; i++)
                {
                    title[i] = (string)DataText[i]["type"];
                    content[i] = (string)DataText[i]["anouncement_content"];
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Except(ex);
                Application.LoadLevelAsync("LoginStep");
                yield break;
            }

            // Hides every tab button, then shows and labels only the first title.Length of them.
            for (int i = 0; i < ButtonLable.Length; i++)
            {
                ButtonLable[i].transform.parent.gameObject.SetActive(false);
                if (i < title.Length)
                {
                    ButtonLable[i].text = title[i];
                    ButtonLable[i].transform.parent.gameObject.SetActive(true);
                }
            }
        }
        AnounceMent.SetActive(isShow);
        // Opens the first tab; LoadLoginStep also reaches this line, so ButtonLable and content
        // need at least one entry.
        ClickAnounceButton(ButtonLable[0].transform.parent.gameObject);
    }
    public void ClickAnounceButton(GameObject obj)
    {
        // Button GameObjects must be named with 1-based numbers: "1" shows content[0]. int.Parse
        // throws on any other name.
        int name = int.Parse(obj.name);
        UIScrollView scrollView = AnounceMentContent.transform.parent.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            // Scrolls back to the top so each tab starts at its beginning.
            scrollView.SetDragAmount(0, 0, false);
        }
        AnounceMentContent.text = content[name - 1];
        //系统bug,需要两句
        AnounceMentContent.autoResizeBoxCollider = false;
        AnounceMentContent.autoResizeBoxCollider = true;
    }
    /// <summary>
    /// Hides the announcement panel through ShowAnouncement(false) and loads LoginStep in the
    /// background.
    /// </summary>
    public void LoadLoginStep()
    {
        StartCoroutine(ShowAnouncement(false));
        ShowCurrentProgressLabel("载入中，请稍候..");
        PlatformSdkManager.Instance.SDKEventPoint("Game_Update_Load_Login");
        SceneManager.LoadSceneAsync("LoginStep");
    }

    /// <summary>
    /// Joins one "filename,md5text,fileSize" row per server file with newlines and no trailing
    /// newline, then prefixes head; two files give "filename,md5text,fileSize\na,m1,10\nb,m2,20".
    /// With no list, or an empty one, rr.dat is left as it was.
    /// </summary>
    void WriteVersionFileToDisk()
    {
        string content = string.Empty;
        if (serverFilesInfor == null)
        {
            return;
        }
        for (int i = 0; i < serverFilesInfor.Length; i++)
        {
            content += string.Format("{0},{1},{2}", serverFilesInfor[i].filename, serverFilesInfor[i].md5text, serverFilesInfor[i].fileSize);
            if (i < serverFilesInfor.Length - 1)
            {
                content += "\n";
            }
        }
        if (content == string.Empty)
        {
            return;
        }
        try
        {
            UtilityTools.WriteTextToDisk(LocalAssetsPath + LocalVersionFileName, head + content);
        }
        catch (Exception ex)
        {
            LoggerHelper.Except(ex);
        }
    }

    public void ShowConfirm(string title, string content, string confirmText, Action confirmAction, string str_logContent = "update Error")
    {
        LoggerHelper.Warning(str_logContent, true);
        ConfirmDialogUpdate.Instance.ShowConfirm(title, content, confirmText, confirmAction);
    }

    /// <summary>
    /// Assigns only on change, so the per-frame calls from ShowUI do not reset identical text.
    /// </summary>
    public void ShowCurrentProgressLabel(string text)
    {
        if (text != currentProgressLabel.text)
        {
            currentProgressLabel.text = text;
        }
    }

    public void ShowTotalProgressLabel(string text)
    {
        if (text != totalProgressLabel.text)
        {
            totalProgressLabel.text = text;
        }
    }
    /// <summary>
    /// Receives string messages from the native side; cancelling reloads the current scene and so
    /// restarts the update.
    /// </summary>
    public void AndroidToUnityMessCancel(string log)
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Starts at 1 so the package ratio in ShowUI has a non-zero divisor before the native side
    /// reports a size.
    /// </summary>
    int platTotalSize = 1;
    public void AndroidToUnityMessTotalSize(string totalSize)
    {
        // Sizes arrive as decimal byte counts; int.Parse throws on anything else, and ShowUI
        // divides by 1024 twice to show MB.
        platTotalSize = int.Parse(totalSize);
    }

    public void AndroidToUnityMessCurSize(string curSize)
    {
        curPlatLoadSize = int.Parse(curSize);
    }

    /// <summary>
    /// Cycles the index 0→1→2→0 and reloads the scene; the static index survives the reload.
    /// </summary>
    public void ChangeAssetIpAndTryAgain()
    {
        assetIpCurrentIndex++;
        assetIpCurrentIndex = assetIpCurrentIndex % 3;
        Application.LoadLevel(Application.loadedLevel);
    }

    static Action wz;
    /// <summary>
    /// 递归删除文件夹内的文件  
    /// </summary> 
    /// <param name="deleteDirectory">文件夹路径</param>  
    public void DeleteFolder(string deleteDirectory)
    {
        try
        {
            if (Directory.Exists(deleteDirectory))
            {
                foreach (string d in Directory.GetFileSystemEntries(deleteDirectory))
                {
                    if (File.Exists(d))
                    {
                        File.Delete(d);
                    }
                    else
                    {
                        DeleteFolder(d);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            string str_erLog = "删除旧资源异常==>deleteDirectory:" + deleteDirectory + "==>ex:" + ex.ToString();
            LoggerHelper.Error("UpdateStep_CheckVersionNum-->CheckVersionNumber()==>str_erLog:" + str_erLog, true);
            string title = "异常";
            string content = "删除旧资源异常，请稍后重试。";
            string confirmText = "重试";
            if (wz == null)
            {
                wz = () => { Application.LoadLevel(Application.loadedLevel); };
            }
            ShowConfirm(title, content, confirmText, wz, str_erLog);
            throw;
        }
    }


    /// <summary>
    /// Adds a fraction to the main bar and hides it once full; four calls with 0.25 fill and hide
    /// it.
    /// </summary>
    public void UpdateLoadResStep(float add)
    {
        if (UpdateProgressBar != null && !UpdateProgressBar.gameObject.activeSelf)
        {
            UpdateProgressBar.gameObject.SetActive(true);
        }
        UpdateProgressBar.value += add;
        if (UpdateProgressBar.value >= 1)
        {
            UpdateProgressBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 下载超时检测
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public IEnumerator CheckFileDownloadingProgress(DownloadFilesManager.DownloadFile item)
    {
        yield return new WaitForSeconds(60f);
        if (item.www != null && !item.www.isDone) //超过一分钟还没有下载完成
        {
            float newProgress = item.www.progress;
            if (newProgress - item.progress <= 0.8f)
            {
                item.retryTime++;
                if (item.retryTime <= 3)
                {
                    LoggerHelper.Error("下载超时-->Checktimes()==>Filename:" + item.gameFile.filename + "重试次数：" + item.retryTime, true);
                    item.www.Dispose();
                    item.www = null;
                    item.StartDownload();
                }

                if (item.retryTime >= 3)
                {
                    LoggerHelper.Error("下载超时-->Checktimes()==>Filename:" + item.gameFile.filename, true);
                    ShowConfirm("异常", "下载超时，请稍后重试。", "重试", () =>
                    {
                        Application.LoadLevel(Application.loadedLevel);
                    });
                }
            }
        }
    }
}
