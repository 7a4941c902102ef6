/*
 * Decides at start-up whether downloaded resources need updating, by comparing a version number
 * fetched from the server with one kept in a local file. Operation starts a chain of coroutines on
 * StepInfor.Mono: InitVersionNumber reads the server number, CheckVersionNumber reads the local
 * one, and if they match Event_AllComplete(true) ends the update. If they differ,
 * CheckBlCopyStreamAssets compares a stored release number with StepInfor.ReleaseVersion; when the
 * stored one is lower, it wipes the local files, copies seed data from streaming assets and
 * restarts the chain, otherwise it skips to CompareAndLoadFiles. The two number fields carry
 * values between these coroutines, and most failures show a retry dialog through ShowConfirm.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Mogo.Util;

/// <summary>
/// 资源更新-步骤1-ok,检查版本号
/// </summary>
public class UpdateStep_CheckVersionNum : UpdateStep_Base
{
    /// <summary>
    /// Static, so each subscriber hears from every instance; raised only after the server text
    /// parses as an integer.
    /// </summary>
    public static Action<int> Event_SetServerVersionNum;
    public static Action<int> Event_SetLocalVersionNum;

    /// <summary>
    /// Set by InitVersionNumber and later compared with localVersionNumber.
    /// </summary>
    int serverVersionNumber;
    /// <summary>
    /// Starts at 0, which is the value written when no local version file exists yet.
    /// </summary>
    int localVersionNumber;

	public UpdateStep_CheckVersionNum()
	{
		CurStep = Step.CheckVersionNumber;
	}

	public override void Operation(string GameConfigPath,string assetIp)
	{
		base.Operation(GameConfigPath,assetIp);

        DoInitState();
	}

    private void DoInitState() 
    {
        LoggerHelper.Info("DoInitState ready.");		
		GameData.fromUpdate = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The remaining steps run as coroutines on StepInfor.Mono, since this class starts them
        // there rather than running them itself.
        StepInfor.Mono.StartCoroutine(InitVersionNumber());
    }

    IEnumerator InitVersionNumber() 
    {
       
        // Appends a query of 1 to 999 (Random.Range's int overload excludes 1000), so repeat
        // requests use differing URLs and a cached copy is less likely to be returned.
        string path = ServerPath + StepInfor.VersionNumberFileName +"?"+ UnityEngine.Random.Range(1,1000);
        WWW www = new WWW(path);
        yield return www;

        // A failed request, or a server text that is empty or not a whole number, shows the retry
        // dialog, and neither event is raised.
        if (www.error != null || !int.TryParse(www.text, out serverVersionNumber))
        {
            string str_erLog = "更新错误" + "path:" + path + "==>www.error:" + www.error;

            ShowConfirm(
                "网络异常",
                "连接服务器失败，请稍后重试。",
                "重试",
                delegate() {
                     // The retry goes through UpdateManager, which may switch asset addresses
                     // before trying again.
                     UpdateManager.Instance.ChangeAssetIpAndTryAgain();
                },
                str_erLog);
            if (www.assetBundle != null)
            {
                www.assetBundle.Unload(false);
            }

            ShowWWWError(www);
            yield break;
        }

        if (Event_SetServerVersionNum != null)
        {
            Event_SetServerVersionNum(serverVersionNumber);
        }

        if (www.assetBundle != null)
        {
            www.assetBundle.Unload(false);
        }
        www.Dispose();

        // Chained only after the server number is known, because CheckVersionNumber compares
        // against serverVersionNumber.
        StepInfor.Mono.StartCoroutine(CheckVersionNumber());
        
    }
    IEnumerator CheckVersionNumber() 
    {
        //---------------读取本地的版本号----------------
        FileInfo fi = new FileInfo(StepInfor.LocalAssetsPath + StepInfor.VersionNumberFileName);
        if (!fi.Exists)//如果不存在，写第一个版本号
        {
            UtilityTools.WriteFileToDisk(StepInfor.LocalAssetsPath + StepInfor.VersionNumberFileName, localVersionNumber.ToString());
            StepInfor.Mono.StartCoroutine(CheckVersionNumber());
            yield break;
        }
        string localVersionPath = "file:///" + StepInfor.LocalAssetsPath + StepInfor.VersionNumberFileName;
        WWW www = new WWW(localVersionPath);
        yield return www;

        if (www.error != null)
        {
            ShowWWWError(www);
            string str_erLog = "加载本地文件失败" + "==>localVersionPath:" + localVersionPath + "==>www.error:" + www.error;
            ShowConfirm(
                "异常",
                "加载本地档失败，请稍后重试。",
                "重试",
                delegate() {
                    Application.LoadLevel(Application.loadedLevel);
                },
                str_erLog);
            www.Dispose();
            www = null;
            yield break;
        }
        string strVerNumber = www.text;
        if (www.assetBundle != null)
        {
            www.assetBundle.Unload(false);
        }

        www.Dispose();
        www = null;
        // int.Parse throws on text that is not a whole number, which ends this coroutine without a
        // dialog.
        localVersionNumber = int.Parse(strVerNumber);

        if (Event_SetLocalVersionNum != null)
        {
            Event_SetLocalVersionNum(localVersionNumber);
        }

        //---------------读取本地的版本号end----------------

        LoggerHelper.Info("UpdateStep_CheckVersionNum-->CheckVersionNumber()==>localVersionNumber:" + localVersionNumber + "==>serverVersionNumber:" + serverVersionNumber);

        // Any difference, higher or lower, counts as needing an update; for example local 5 and
        // server 7 goes on to the release check.
        if (localVersionNumber != serverVersionNumber)
        {//如果本地版本号和服务器版本号不一致则开始下载新资源
            LoggerHelper.Info("CheckVersionNumber is not equal, begin download rr.unity3d==>localVersionNumber:" + localVersionNumber + "==>serverVersionNumber:" + serverVersionNumber);
            StepInfor.Mono.StartCoroutine (CheckBlCopyStreamAssets ()); 
        }
        else
        {//没有新更新则直接进入游戏  
            LoggerHelper.Info("CheckVersionNumber is the same");
            if (Event_AllComplete != null)
            {
                Event_AllComplete(true);
            }
        }
    }

    /// <summary>
    /// 是否需要从streaming assets目录拷贝替换
    /// </summary>
    /// <returns>无返回值.</returns>
    IEnumerator CheckBlCopyStreamAssets()
    {
        // Starts at 0, so a first run writes "0" and then compares 0 with
        // StepInfor.ReleaseVersion.
        int loaclReleaseVersion = 0;
        FileInfo fi = new FileInfo(StepInfor.LocalAssetsPath + ReleaseVersionName);
        if (!fi.Exists)//如果不存在，写第一个版本号
        {
            UtilityTools.WriteFileToDisk(StepInfor.LocalAssetsPath + ReleaseVersionName, loaclReleaseVersion.ToString());
            StepInfor.Mono.StartCoroutine(CheckBlCopyStreamAssets());
            yield break;
        }
        string localReleaseVersionPath = "file:///" + StepInfor.LocalAssetsPath + ReleaseVersionName;
        WWW www = new WWW(localReleaseVersionPath);
        yield return www;

        if (www.error != null)
        {
            ShowWWWError(www);
            string str_erLog = "加载本地文件失败" + "==>localVersionPath:" + localReleaseVersionPath + "==>www.error:" + www.error;
            ShowConfirm(
                "异常",
                "加载本地档失败，请稍后重试。",
                "重试",
                delegate() {
                    Application.LoadLevel(Application.loadedLevel);
                },
                str_erLog);
            www.Dispose();
            www = null;
            yield break;
        }
        string strReleaseVerNumber = www.text;
        if (www.assetBundle != null)
        {
            www.assetBundle.Unload(false);
        }

        www.Dispose();
        www = null;
        loaclReleaseVersion = int.Parse(strReleaseVerNumber);

        LoggerHelper.Info("UpdateStep_CheckVersionNum-->CheckVersionNumber()==>localVersionNumber:" + localVersionNumber + "==>serverVersionNumber:" + serverVersionNumber);
        // A lower stored release number means the local folder predates this build; for example 0
        // < 3 deletes the local files and reseeds them from streaming assets. Equal or higher goes
        // straight to CompareAndLoadFiles.
        if (loaclReleaseVersion < StepInfor.ReleaseVersion)
        {
            try
            {
                // DeleteFolder runs synchronously inside the try, so its rethrown exceptions reach
                // the catch here; exceptions raised later inside the started coroutine do not.
                DeleteFolder(StepInfor.LocalAssetsPath);
                StepInfor.Mono.StartCoroutine(CopyStreamAssetsOperation());
            }
            catch (Exception ex)
            {
                string str_erLog = "删除旧的资源异常" + "==>localVersionPath:" + StepInfor.LocalAssetsPath + "==>ex:" + ex.ToString();
                LoggerHelper.Error("UpdateStep_CheckVersionNum-->CheckVersionNumber()==>str_erLog:" + str_erLog);
                ShowConfirm(
                    "异常",
                    "删除旧的资源异常，请稍后重试。",
                    "重试",
                    delegate() {
                        Application.LoadLevel(Application.loadedLevel);
                    },
                    str_erLog);
                throw;
            }
            // Leaves before the skip below, so CompareAndLoadFiles is reached only after the
            // copied data has been re-checked.
            yield break;
        }

        Event_SkipToStep(Step.CompareAndLoadFiles);
    }

    public IEnumerator CopyStreamAssetsOperation()
    {
        // When streaming assets are missing, only the release number is recorded and the update
        // skips ahead.
        bool isHaveStreamingAssets = System.IO.Directory.Exists(StepInfor.StreamingAssetsDirectoryPath);

        if (isHaveStreamingAssets)
        {
            string path_sAP = string.Empty;
            // Reads the game config from beside the streaming assets path and writes its bytes
            // into the local folder under the same relative path.
            path_sAP = Path.GetDirectoryName(StepInfor.StreamingAssetsPath) + "/" + GameConfigPath;
            LoggerHelper.Info("UpdateStep_CheckVersionNum--->CheckStreamingAssetsAssetIp()===>path_sAP:" + path_sAP);
            WWW www = new WWW(path_sAP);
            yield return www;
            if (www.error != null)
            {
                ShowWWWError(www);
                string str_erLog = "第一次将gameconfig，拷到持久化目录失败。err：" + www.error;
                ShowConfirm(
                    "更新失败",
                    "更新失败，请稍后重试。",
                    "重试",
                    delegate()
                    {
                        Application.LoadLevel(Application.loadedLevel);
                    },
                    str_erLog);
                www.Dispose();
                www = null;
                yield break;
            }
            UtilityTools.WriteFileToDisk(StepInfor.LocalAssetsPath + GameConfigPath, www.bytes);
            if (www != null)
            {
                if (www.assetBundle != null)
                {
                    www.assetBundle.Unload(false);
                }

                www.Dispose();
                www = null;
            }

            //写入文件 的版本号
            UtilityTools.WriteFileToDisk(StepInfor.LocalAssetsPath + StepInfor.VersionNumberFileName, localVersionNumber.ToString());
            // Recording the current release stops the next pass through CheckBlCopyStreamAssets
            // from deleting and copying again, so that pass skips to CompareAndLoadFiles.
            UtilityTools.WriteFileToDisk(StepInfor.LocalAssetsPath + ReleaseVersionName, StepInfor.ReleaseVersion.ToString());

            string localRRPath = StepInfor.StreamingAssetsPath + RRFileName;
            LoggerHelper.Info("UpdateStep_CheckVersionNum--->CopyStreamAssetsOperation()==>StreamingAssetsPath:" + localRRPath);
            WWW wwwStream = new WWW(localRRPath);
            yield return wwwStream;
            if (wwwStream.error != null)
            {
                Application.LoadLevel(Application.loadedLevel);
                if (wwwStream.assetBundle != null)
                {
                    wwwStream.assetBundle.Unload(false);
                }
                yield break;
            }
            // The bundle's main asset is read as a TextAsset, and its raw bytes become the local
            // copy.
            byte[] streamingAssetsBytes = (wwwStream.assetBundle.mainAsset as TextAsset).bytes;
            if (wwwStream.assetBundle != null)
            {
                // Unload(true) also frees the loaded TextAsset, which is safe here because its
                // bytes were already copied into the array.
                wwwStream.assetBundle.Unload(true);
            }
            wwwStream.Dispose();
            UtilityTools.WriteFileToDisk(StepInfor.LocalAssetsPath + LocalRRFileName, streamingAssetsBytes);

            // Restarts the whole chain so that the versions are compared against the freshly
            // written files.
            StepInfor.Mono.StartCoroutine(InitVersionNumber());

        }
        else
        {
            LoggerHelper.Info("UpdateStep_CheckVersionNum--->isHaveStreamingAssets = false" + StepInfor.StreamingAssetsDirectoryPath);
            UtilityTools.WriteFileToDisk(StepInfor.LocalAssetsPath + ReleaseVersionName, StepInfor.ReleaseVersion.ToString());
            Event_SkipToStep(Step.CompareAndLoadFiles);
        }
        
    }

    //删除文件夹
    public void DeleteFolder(string deleteDirectory)
    {        
        try
        {
            if (!Directory.Exists(deleteDirectory))
                return;
            string[] childFilePath = Directory.GetFileSystemEntries(deleteDirectory);
            foreach (string path in childFilePath)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                else
                {
                    DeleteFolder(path);//child must recursive to fix tmp directory  
                }
            }
        }
        catch (Exception ex)
        {
            string str_erLog = "删除旧资源异常" + "==>deleteDirectory:" + deleteDirectory + "==>ex:" + ex.ToString();
            LoggerHelper.Error("UpdateStep_CheckVersionNum-->CheckVersionNumber()==>str_erLog:" + str_erLog);
            // Each recursion level that fails shows this dialog and rethrows to its caller, so a
            // nested failure can trigger the dialog more than once.
            ShowConfirm(
                "异常",
                "删除旧资源异常，请稍后重试。",
                "重试",
                delegate() {
                    Application.LoadLevel(Application.loadedLevel);
                },
                str_erLog);
            throw;
        }
        
    }
}
