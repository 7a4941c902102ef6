/*
 * Component reached through the static Instance that builds source and target bundle paths, copies
 * or catalogues bundle files, and writes folder listings and JSON indexes as text files.
 * OrganizeFilePath is the central entry. It picks a destination folder from the shared
 * AnalysisAndClassify.copySourcesControl and the menu's source-or-list switch, then either copies
 * the file or records it in a per-platform dictionary. In list mode those dictionaries are later
 * turned into JSON by JudgeCreatJsonTxt, which OrganizeFilePath registers as a callback on its
 * first call. Settings are copied from SourceToolMenu in Awake, and the path helpers reread the
 * two parent folders on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

public class MyCopyFile : MonoBehaviour
{
    #region 属性设置模块

    /// <summary>
    /// Guards callback registration in OrganizeFilePath so it happens only once while the flag
    /// stays false; OnDestroy sets it back to true.
    /// </summary>
    [HideInInspector] public bool registerEvent = true;
    /// <summary>
    /// These fields mirror SourceToolMenu settings copied in Awake; the two parent paths are also
    /// refreshed by the path helpers.
    /// </summary>
    [HideInInspector] public string fatherSourceFilePath;
    [HideInInspector] public string fatherTargetFilePath;
    [HideInInspector] public bool PCPlatfor;
    [HideInInspector] public bool androidPlatfor;

    [HideInInspector] public string selectPath;
    [HideInInspector] public bool printSelectPathOnly;
    [HideInInspector] public bool printTitleList;
    [HideInInspector] public bool getDeepFileTitle;
    [HideInInspector] public bool changeListLine;

    #endregion

    /// <summary>
    /// Set in the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static MyCopyFile Instance;

    private string jsonStr;

    /// <summary>
    /// Maps a folder key to the file names recorded for it in list mode; PC bundles go into this
    /// map, and every other platform type goes into androidJsonDic.
    /// </summary>
    private Dictionary<string, List<string>> PCJsonDic = new Dictionary<string, List<string>>();

    private Dictionary<string, List<string>> androidJsonDic = new Dictionary<string, List<string>>();

    /// <summary>
    /// Holds the platform last set by OrganizeFilePath or PrintTitleTxt; PrintTitleList reads it to
    /// choose the platform folder.
    /// </summary>
    private PlatformType saveType;

    public MyCopyFile()
    {
        Instance = this;
    }

    void Awake()
    {
        // Keeps the object across scene loads, so its recorded dictionaries and the callbacks
        // pointing at it stay usable.
        DontDestroyOnLoad(gameObject);


        fatherSourceFilePath = SourceToolMenu.instance.fatherSourceFilePath;

        fatherTargetFilePath = SourceToolMenu.instance.fatherTargetFilePath;;

        PCPlatfor = SourceToolMenu.instance.PCPlatfor;

        androidPlatfor = SourceToolMenu.instance.androidPlatfor;;


        selectPath = SourceToolMenu.instance.selectPath;;

        printSelectPathOnly = SourceToolMenu.instance.printSelectPathOnly;;

        printTitleList = SourceToolMenu.instance.printTitleList;;

        getDeepFileTitle = SourceToolMenu.instance.getDeepFileTitle;;

        changeListLine = SourceToolMenu.instance.changeListLine;
    }

    /// <summary>
    /// 获取源资源的相对www路径
    /// </summary>
    public string getStreamingPath_for_www(PlatformType type = PlatformType.assetbundles)
    {
        fatherSourceFilePath = SourceToolMenu.instance.fatherSourceFilePath;

        string path = null;

        // A non-empty parent folder has its backslashes turned into slashes, e.g. D:\src becomes
        // D:/src/assetbundles/ for PC; otherwise StreamingAssets is the base. A type outside the
        // three cases gets no platform folder.
        if (!string.IsNullOrEmpty(fatherSourceFilePath))
        {
            path = fatherSourceFilePath.Replace("\\", "/");
        }
        else
        {
            path = Application.streamingAssetsPath;
        }

        switch (type)
        {
            case PlatformType.assetbundles:
                path += "/assetbundles/";
                break;
            case PlatformType.assetbundles_android:
                path += "/assetbundles_android/";
                break;
            case PlatformType.assetbundles_iphone:
                path += "/assetbundles_iphone/";
                break;
        }

        return path;
    }

    public string getDataPath_for_www(string targetDirectory, PlatformType type = PlatformType.assetbundles)
    {
        fatherTargetFilePath = SourceToolMenu.instance.fatherTargetFilePath;

        string path = null;

        // When a parent target folder is set, targetDirectory is ignored; otherwise it is appended
        // to Application.dataPath, e.g. /MY_TargetDirectory gives
        // <dataPath>/MY_TargetDirectory/assetbundles/ for PC.
        if (!string.IsNullOrEmpty(fatherTargetFilePath))
        {
            path = fatherTargetFilePath.Replace("\\", "/");
        }
        else
        {
            path = Application.dataPath + targetDirectory;
        }

        switch (type)
        {
            case PlatformType.assetbundles:
                path += "/assetbundles/";
                break;
            case PlatformType.assetbundles_android:
                path += "/assetbundles_android/";
                break;
            case PlatformType.assetbundles_iphone:
                path += "/assetbundles_iphone/";
                break;
        }

        return path;
    }

    /// <summary>
    /// 整理文件路径
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="sceneName"></param>
    /// <param name="ifFiletrate"></param>
    public void OrganizeFilePath(string fileName, string sceneName = null, bool ifFiletrate = false, PlatformType type = PlatformType.assetbundles, string baseDirecName = "/MY_TargetDirectory")
    {
        saveType = type;

        bool isSpecial = false;

        string targetFileName = null;

        string fileLocalPath_floderName = null;


        // fileName is relative to the platform streaming folder, e.g. scene/land01.unity3d.
        string StreamingFilePath = getStreamingPath_for_www(type) + fileName;

        string dataFilePath = null;


        dataFilePath = getDataPath_for_www(baseDirecName, type);

        if (fileName.Contains("/"))
        {
            if (sceneName == null)
            {
                // The scene name is the text between the first slash and the first dot:
                // scene/land01.unity3d is cut to scene/land01 and then to land01.
                sceneName = fileName.Substring(0, fileName.IndexOf(".")).Substring(fileName.IndexOf("/") + 1);
            }

            fileLocalPath_floderName = fileName.Substring(0, fileName.LastIndexOf("/"));
        }

        string[] specialCharacters = fileName.Split('/');

        // isSpecial is set only when a path segment is exactly scene and the name lacks land0; the
        // break keeps later segments from resetting it.
        if (!fileName.Contains("land0"))
        {
            foreach (string characters in specialCharacters)
            {
                if (characters == "scene")
                {
                    isSpecial = true;

                    break;
                }
                else
                {
                    isSpecial = false;
                }
            }
        }

        //判断静态场景文件是否是修饰文件，如果是静态场景，不需要存入名字文件夹里
        if (isSpecial || ifFiletrate)
        {
            // copySourcesControl is static and shared, so when this assignment is skipped, the
            // folder chosen by an earlier call is reused.
            if (!sceneName.Contains("cutsce0"))
            {
                AnalysisAndClassify.copySourcesControl = sceneName;
            }
        }

        //通过类型判断数据填充从地址
        if (!ifFiletrate)
        {
            if (string.IsNullOrEmpty(AnalysisAndClassify.copySourcesControl))
            {
                if (SourceToolMenu.instance.getSourceOrList)
                {
                    dataFilePath += "LuaConfig/";
                }
                else
                {
                    dataFilePath = "CommonFile/";
                }
            }
            else
            {
                if (SourceToolMenu.instance.getSourceOrList)
                {
                    dataFilePath = dataFilePath + "backgroundAsset/" + AnalysisAndClassify.copySourcesControl + "/";
                }
                else
                {
                    dataFilePath = AnalysisAndClassify.copySourcesControl + "/";
                }
            }
        }

        if (!string.IsNullOrEmpty(AnalysisAndClassify.copySourcesControl))
        {
            // When filtering, the control value is the folder passed by CommonFileFiltrate, e.g.
            // FiltrateDirectory/, so a copy goes to <base>FiltrateDirectory/, one of the folders
            // PrintTitleTxt lists.
            if (ifFiletrate)
            {
                if (SourceToolMenu.instance.getSourceOrList)
                {
                    dataFilePath += AnalysisAndClassify.copySourcesControl;
                }
                else
                {
                    dataFilePath = AnalysisAndClassify.copySourcesControl + "/";
                }
            }
        }

        if (SourceToolMenu.instance.getSourceOrList)
        {
            // File.Copy does not create folders, so the destination folder plus the file's own
            // subfolder is created first.
            if (!Directory.Exists(dataFilePath + fileLocalPath_floderName))
            {
                Directory.CreateDirectory(dataFilePath + fileLocalPath_floderName);
            }

            targetFileName = dataFilePath + fileName;

            CopyFile(StreamingFilePath, targetFileName);
        }
        else
        {
            GetJsonData(dataFilePath, fileName, type);
        }

        // Registration happens only on the first call; OnDestroy sets the flag back.
        if (registerEvent)
        {
            if (!SourceToolMenu.instance.getSourceOrList)
            {
                //向对象中注册创建目录的事件
                AnalysisAndClassify.Instance.CallBackFun(JudgeCreatJsonTxt);
            }

            //向对象中注册创建pc或安卓文件目录树的事件
            if (SourceToolMenu.instance.printTitleList && (SourceToolMenu.instance.getSourceOrList))
            {
                AnalysisAndClassify.Instance.CallBackFun(PrintTitleTxt);
            }

            if (ifFiletrate)
            {
                CommonFileFiltrate.CallBackFun(JudgeCreatJsonTxt);
            }

            registerEvent = false;
        }
    }

    private void CopyFile(string src, string des)
    {
        // A missing source is logged with the time since startup and skipped; an existing
        // destination is overwritten.
        if (File.Exists(src))
        {
            File.Copy(src, des, true);
        }
        else
        {
            Debug.LogError("           方法执行时间:" + Time.realtimeSinceStartup + "    该文件不存在：" + src);
        }
    }

    private void GetJsonData(string directoryPath, string fileName, PlatformType type = PlatformType.assetbundles)
    {
        // Names are appended without a duplicate check, so a name recorded twice appears twice in
        // the JSON.
        if (type == PlatformType.assetbundles)
        {
            if (!PCJsonDic.ContainsKey(directoryPath))
            {
                PCJsonDic.Add(directoryPath, new List<string>());
            }

            PCJsonDic[directoryPath].Add(fileName);
        }
        else
        {
            if (!androidJsonDic.ContainsKey(directoryPath))
            {
                androidJsonDic.Add(directoryPath, new List<string>());
            }

            androidJsonDic[directoryPath].Add(fileName);
        }
    }


    /// <summary>
    /// Callback target that writes one JSON index per enabled platform, but only in list mode,
    /// where OrganizeFilePath recorded files instead of copying them.
    /// </summary>
    public void JudgeCreatJsonTxt()
    {
        if (!SourceToolMenu.instance.getSourceOrList)
        {
            if (SourceToolMenu.instance.PCPlatfor)
            {
                CreatJsonTxt("PCSourceTitleList");
            }

            if (SourceToolMenu.instance.androidPlatfor)
            {
                CreatJsonTxt("andriodSourceTitleList", PlatformType.assetbundles_android);
            }
        }
    }

    private void CreatJsonTxt(string titleName, PlatformType type = PlatformType.assetbundles)
    {
        jsonStr = null;
        JsonWriter sw = new JsonWriter();

        sw.WriteObjectStart();

        if (type == PlatformType.assetbundles)
        {
            foreach (var key in PCJsonDic.Keys)
            {
                // Keys end with a slash, which is removed for the property name: CommonFile/
                // becomes CommonFile, giving e.g. an object with CommonFile mapped to [a.unity3d].
                var str = key.Remove(key.LastIndexOf("/"));

                sw.WritePropertyName(str);
                sw.WriteArrayStart();

                for (int i = 0; i < PCJsonDic[key].Count; i++)
                {
                    //开始写入
                    sw.Write(PCJsonDic[key][i]);
                }

                sw.WriteArrayEnd();
            }
        }
        else
        {
            foreach (var key in androidJsonDic.Keys)
            {
                var str = key.Remove(key.LastIndexOf("/"));

                sw.WritePropertyName(str);
                sw.WriteArrayStart();

                for (int i = 0; i < androidJsonDic[key].Count; i++)
                {
                    //开始写入
                    sw.Write(androidJsonDic[key][i]);
                }

                sw.WriteArrayEnd();
            }
        }
        sw.WriteObjectEnd();

        jsonStr = sw.ToString();

        // The output is written under fatherTargetFilePath, or the default target folder when that is empty, as <titleName>.txt.
        string jsonTargetPath = fatherTargetFilePath;

        // Only the default folder is created here; a configured parent folder must already exist
        // for the write to succeed.
        if (string.IsNullOrEmpty(jsonTargetPath))
        {
            jsonTargetPath = Application.dataPath + "/MY_TargetDirectory";

            Directory.CreateDirectory(jsonTargetPath);
        }

        WriteFileTitleToTxt(jsonTargetPath, jsonStr, false, titleName);
    }

    /// <summary>
    /// 复制文件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="des"></param>
    /// <param name="actComplet"></param>
    /// <returns></returns>
    public IEnumerator Copy(string src, string des, Action actComplet = null)
    {
        src = src.Trim();

        des = des.Trim();

        // Coroutine that must be run with StartCoroutine. It loads src through WWW; on success it
        // replaces des with the downloaded bytes and then runs actComplet, and on error it only
        // logs. The request is disposed in both cases.
        WWW www = new WWW(src);

        //1.首先是获取
        yield return www;

        //www.bytes：得到www读取到的2进制文件数组
        //des：就是文件路径,文件名
        if (www.error != null)
        {
            Debug.LogError("www资源加载方式失败，报错内容：" + www.error);
        }
        else
        {
            //把文件保存到到路径
            if (File.Exists(des))
            {
                //已经存在一个相同的
                File.Delete(des);
            }

            //不存在就创建文件
            FileStream fsDes = File.Create(des);

            //讲www读取的二进制，写入到创建的文件中。
            fsDes.Write(www.bytes, 0, www.bytes.Length);

            //刷新写入流
            fsDes.Flush();

            //把写入的关闭掉
            fsDes.Close();

            if (actComplet != null)
            {
                actComplet();
            }
        }

        www.Dispose();
    }

    void OnDisable()
    {
        //如果打开了编目录的开关以及编目录标题按钮，则写入目录树数据
        if (SourceToolMenu.instance.ifAnalysis && SourceToolMenu.instance.printTitleList)
        {
            PrintTitleTxt();
        }
    }

    void OnDestroy()
    {
        registerEvent = true;
    }

    private void PrintTitleTxt()
    {
        if (!printSelectPathOnly)
        {
            if (SourceToolMenu.instance.PCPlatfor)
            {
                // saveType must be set before the listings, because PrintTitleList reads it to
                // pick the platform folder; each call lists one subfolder of the target root.
                saveType = PlatformType.assetbundles;

                PrintTitleList("/backgroundAsset");
                PrintTitleList("/LuaConfig");
                PrintTitleList("/FiltrateDirectory");
            }

            if (SourceToolMenu.instance.androidPlatfor)
            {
                saveType = PlatformType.assetbundles_android;

                PrintTitleList("/backgroundAsset");
                PrintTitleList("/LuaConfig");
                PrintTitleList("/FiltrateDirectory");
            }
        }

        if (printSelectPathOnly && !string.IsNullOrEmpty(selectPath))
        {
            selectPath.Replace("\\", "/");

            // With printSelectPathOnly set, only selectPath is listed.
            PrintTitleList(null, selectPath);
        }
    }

    private void PrintTitleList(string filePath, string catheStr = null)
    {
        if (string.IsNullOrEmpty(catheStr))
        {
            if (string.IsNullOrEmpty(fatherTargetFilePath))
            {
                // The trailing slash of the platform folder is cut before filePath is added, e.g.
                // <dataPath>/MY_TargetDirectory/assetbundles + /LuaConfig.
                catheStr = getDataPath_for_www("/MY_TargetDirectory", saveType).Substring(0, getDataPath_for_www("/MY_TargetDirectory", saveType).LastIndexOf("/")) + filePath;
            }
            else
            {
                // With a parent folder set, getDataPath_for_www ignores its first argument, so
                // both calls return the same string.
                catheStr = getDataPath_for_www(null, saveType).Substring(0, getDataPath_for_www(fatherTargetFilePath, saveType).LastIndexOf("/")) + filePath;
            }
        }

        GetFileTitle(catheStr, getDeepFileTitle, changeListLine);
    }

    public void GetFileTitle(string filePath, bool getDeep = false, bool changeLine = false)
    {
        if (Directory.Exists(filePath))
        {
            DirectoryInfo root = new DirectoryInfo(filePath);

            FileSystemInfo[] files = null;

            StringBuilder stb = new StringBuilder(100);

            // Deep mode lists every file name in the whole tree but no folder names; otherwise
            // only the names of the immediate subfolders are listed.
            if (getDeep)
            {
                //返回目录中所有文件和子目录
                files = root.GetFiles("*", SearchOption.AllDirectories);
            }
            else
            {
                //返回目录中的文件和目录
                files = root.GetDirectories("*", SearchOption.TopDirectoryOnly);
            }

            for (int i = 0; i < files.Length; i++)
            {
                if (!changeLine)
                {
                    stb = stb.Append(files[i].Name + ";");
                }
                else
                {
                    // The two characters /n are a marker that WriteFileTitleToTxt splits on to put
                    // each name on its own line; without line mode, folders a and b give a;b;.
                    stb = stb.Append(files[i].Name + "/n");
                }
            }

            // The listing is written into the listed folder itself as titleList.txt, replacing any
            // earlier one; a missing folder writes nothing.
            WriteFileTitleToTxt(filePath, stb.ToString(), changeLine);
        }
    }

    private void WriteFileTitleToTxt(string path, string content, bool changeLine, string fileName = "titleList")
    {
        // Any existing file is deleted and recreated, so each call replaces the whole content.
        path = path + "/" + fileName + ".txt";

        if (File.Exists(path))
        {
            File.Delete(path);
        }

        FileStream fs = new FileStream(path, FileMode.Create);

        StreamWriter sw = new StreamWriter(fs);

        if (!changeLine)
        {
            // 开始写入
            sw.Write(content);
        }
        else
        {
            string[] str = content.split("/n");

            for (int i = 0; i < str.Length; i++)
            {
                //开始写入
                sw.WriteLine(str[i]);
            }
        }

        //关闭流
        sw.Flush();

        sw.Close();

        fs.Close();
    }
}
