/*
 * Compares the bundle files in the copy folder under the data path with those in the streaming
 * folder for each enabled platform. Every file found only in the streaming folder is passed to
 * MyCopyFile.OrganizeFilePath, which copies or records it depending on the menu mode. MyFuction
 * clears the four static collections, fills them with GetData for each path, and calls CopyFiles,
 * which ends by invoking any registered callback. Files are matched by name alone, so the same
 * name in two folders counts as present.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CommonFileFiltrate : MonoBehaviour
{
    /// <summary>
    /// Streaming-folder names. The list keeps first-seen order without duplicates, and the
    /// dictionary maps each name to its relative path; when two files share a name, the last one
    /// read wins.
    /// </summary>
    private static List<string> filesTarNameArr = new List<string>();
    private static Dictionary<string, string> filesTarNameDic = new Dictionary<string, string>();

    /// <summary>
    /// The same pair for exampleDataPath, the copy under the data folder.
    /// </summary>
    private static List<string> filesExaNameArr = new List<string>();
    private static Dictionary<string, string> filesExaNameDic = new Dictionary<string, string>();

    /// <summary>
    /// Passed to OrganizeFilePath as the scene folder; when it is null or empty, CopyFiles uses
    /// FiltrateDirectory/.
    /// </summary>
    public static string filtrateDirectoryName;

    private static string exampleDataPath;
    private static string targetDataPath;

    /// <summary>
    /// Static multicast delegate filled through CallBackFun; registrations accumulate and are never
    /// removed here.
    /// </summary>
    private static Action callBack;


    void Start()
    {
        // Both flags may be set; the PC pass runs fully before the Android pass, and each pass
        // resets the shared collections.
        if (SourceToolMenu.instance.PCPlatfor) MyFuction(PlatformType.assetbundles);
        if (SourceToolMenu.instance.androidPlatfor) MyFuction(PlatformType.assetbundles_android);
    }

    #region OnDisable()方法

    void OnDisable()
    {
    }

    #endregion

    private static void MyFuction(PlatformType type)
    {
        if (filesExaNameArr.Count > 0)
        {
            filesExaNameArr.Clear();
        }

        if (filesTarNameArr.Count > 0)
        {
            filesTarNameArr.Clear();
        }

        if (filesExaNameDic.Count > 0)
        {
            filesExaNameDic.Clear();
        }

        if (filesTarNameDic.Count > 0)
        {
            filesTarNameDic.Clear();
        }


        // Strips the trailing slash, e.g. .../MY_TargetDirectory/assetbundles/ becomes
        // .../MY_TargetDirectory/assetbundles, the exact string that GetData and CopyFiles later
        // compare against.
        exampleDataPath = MyCopyFile.Instance.getDataPath_for_www("/MY_TargetDirectory", type).Substring(0, MyCopyFile.Instance.getDataPath_for_www("/MY_TargetDirectory", type).LastIndexOf("/")); //源文件目标路径
        targetDataPath = MyCopyFile.Instance.getStreamingPath_for_www(type).Replace("file://", string.Empty); //自文件路径


        GetData(exampleDataPath);
        GetData(targetDataPath.Substring(0, targetDataPath.LastIndexOf("/")));

        CopyFiles(exampleDataPath, type, filtrateDirectoryName);
    }

    private static void GetData(string dataPath)
    {
        if (Directory.Exists(dataPath))
        {
            DirectoryInfo folder = new DirectoryInfo(dataPath);

            FileInfo[] files = folder.GetFiles("*", SearchOption.AllDirectories);

            for (int i = 0; i < files.Length; i++)
            {
                // Any name containing .meta is skipped, which drops Unity's meta files.
                if (files[i].Name.Contains(".meta"))
                {
                    continue;
                }

                string nameStr = files[i].Name;

                string floderName = null;


                // Paths are split on the platform's separator. Ordinary files keep only their parent
                // folder name. Shader files keep the path from that word on, e.g. ".../shader/a/b.x"
                // becomes "shader/a/".
                if (!files[i].FullName.Contains(Path.DirectorySeparatorChar + "shader") && !files[i].FullName.Contains(Path.DirectorySeparatorChar + "uishader"))
                {
                    floderName = files[i].FullName.Substring(0, files[i].FullName.LastIndexOf(Path.DirectorySeparatorChar));

                    floderName = floderName.Substring(floderName.LastIndexOf(Path.DirectorySeparatorChar) + 1) + "/";
                }
                else
                {
                    if (files[i].FullName.Contains(Path.DirectorySeparatorChar + "shader"))
                    {
                        floderName = files[i].FullName.Substring(files[i].FullName.IndexOf("shader"));

                        floderName = floderName.Substring(0, floderName.LastIndexOf(Path.DirectorySeparatorChar)) + "/";
                    }

                    if (files[i].FullName.Contains(Path.DirectorySeparatorChar + "uishader"))
                    {
                        floderName = files[i].FullName.Substring(files[i].FullName.IndexOf("uishader"));

                        floderName = floderName.Substring(0, floderName.LastIndexOf(Path.DirectorySeparatorChar)) + "/";
                    }
                }


                // The branch depends on string equality with exampleDataPath, so the first GetData
                // call fills the example collections and the second fills the streaming ones.
                if (dataPath == exampleDataPath)
                {
                    filesExaNameDic[nameStr] = (floderName + nameStr).Replace("\\", "/");

                    if (!filesExaNameArr.Contains(nameStr))
                    {
                        filesExaNameArr.Add(nameStr);
                    }
                }
                else
                {
                    // A file lying directly in the platform root would otherwise get that folder's
                    // name. Dropping it leaves e.g. a.unity3d instead of assetbundles/a.unity3d, a
                    // path relative to the streaming root that OrganizeFilePath appends to.
                    if (floderName == "assetbundles/" || floderName == "assetbundles_android/")
                    {
                        floderName = null;
                    }
                    filesTarNameDic[nameStr] = (floderName + nameStr).Replace("\\", "/");

                    if (!filesTarNameArr.Contains(nameStr))
                    {
                        filesTarNameArr.Add(nameStr);
                    }
                }
            }
        }
    }

    private static void CopyFiles(string strategy, PlatformType type = PlatformType.assetbundles, string targettScePath = null)
    {
        if (string.IsNullOrEmpty(targettScePath))
        {
            targettScePath = "FiltrateDirectory/";
        }

        // MyFuction always passes exampleDataPath, so this branch handles names present in the
        // streaming tree but absent from the example tree; the else branch would do the reverse.
        if (strategy == exampleDataPath)
        {
            for (int i = 0; i < filesTarNameArr.Count; i++)
            {
                string str;

                if (!filesExaNameDic.TryGetValue(filesTarNameArr[i], out str))
                {
                    // With ifFiletrate true, OrganizeFilePath treats targettScePath as the scene
                    // folder and, on its first call, registers JudgeCreatJsonTxt here; that is why
                    // the callback check follows the loop.
                    MyCopyFile.Instance.OrganizeFilePath(filesTarNameDic[filesTarNameArr[i]], targettScePath, true, type);
                }
            }
        }
        else
        {
            for (int i = 0; i < filesExaNameArr.Count; i++)
            {
                string str;

                if (!filesTarNameDic.TryGetValue(filesExaNameArr[i], out str))
                {
                    MyCopyFile.Instance.OrganizeFilePath(filesExaNameDic[filesExaNameArr[i]], targettScePath, true, type);
                }
            }
        }

        // This can still be null if no file reached OrganizeFilePath, because the registration
        // happens there.
        if (callBack != null)
        {
            callBack();
        }
    }


    /// <summary>
    /// 注册一个事件到委托
    /// </summary>
    /// <param name="func"></param>
    public static void CallBackFun(Action func)
    {
        callBack += func;
    }
}
