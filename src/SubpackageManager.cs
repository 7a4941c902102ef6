/*
 * Reads CSV rows from a TextAsset into SubpackageConfig objects, tags each with a package level
 * and indexes them by the bundle path that FilePathName derives from ResourceType and
 * ResourceName. Awake creates the dictionary and loads only package0, as level 0.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SubpackageConfig
{
    public int PackageLevel;
    public int ResourceType;
    /// <summary>
    /// 场景ID，角色ID，美术字ID，Spine
    /// </summary>
    public string ResourceName;
    /// <summary>
    /// For example, ResourceType 1 with ResourceName 1001 gives /scene/1001.unity3d, and types 2
    /// and 4 both map to /character/. Any other type returns an empty string, so all such rows
    /// share the empty key and only the last one stays in packages.
    /// </summary>
    public string FilePathName
    {
        get
        {
            switch (ResourceType)
            {
                case SubpackageConfigType.SCENE_ID:
                    return "/scene/" + ResourceName + ".unity3d";
                case SubpackageConfigType.MONSTER_ID:
                case SubpackageConfigType.Spine_ID:
                    return "/character/" + ResourceName + ".unity3d";
                case SubpackageConfigType.EFFECT_ID:
                    return "/particle/" + ResourceName + ".unity3d";
            }
            return string.Empty;
        }
    }
}

/// <summary>
/// Values are const so they can serve as case labels in FilePathName.
/// </summary>
public struct SubpackageConfigType
{
    /// <summary>
    /// 场景ID
    /// </summary>
    public const int SCENE_ID = 1;
    /// <summary>
    /// 角色ID
    /// </summary>
    public const int MONSTER_ID = 2;
    /// <summary>
    /// 特效
    /// </summary>
    public const int EFFECT_ID = 3;
    /// <summary>
    /// Spine
    /// </summary>
    public const int Spine_ID = 4;
}

/// <summary>
/// These are static fields, not constants, so they can be reassigned at run time; Awake passes the
/// literal 0, equal to First.
/// </summary>
public struct eSubpackageLevel
{
    /// <summary>
    /// 安装时加载
    /// </summary>
    public static int First = 0;
    /// <summary>
    /// 登陆后加载
    /// </summary>
    public static int Second = 1;
    /// <summary>
    /// 到了对应章节的第一关加载
    /// </summary>
    public static int Third = 2;
    /// <summary>
    /// 进入副本的时候加载
    /// </summary>
    public static int Fourth = 3;
}

public class SubpackageManager : MonoBehaviour
{
    public Dictionary<string, SubpackageConfig> packages = null;

    [SerializeField]
    private TextAsset package0 = null;
    [SerializeField]
    private TextAsset package1 = null;
    [SerializeField]
    private TextAsset package2 = null;
    [SerializeField]
    private TextAsset package3 = null;
    [SerializeField]
    private TextAsset package4 = null;

    void Awake ()
    {
        packages = new Dictionary<string, SubpackageConfig>();

        InsertPackageInfo(0, package0);
    }

    void InsertPackageInfo(int packagelevel, TextAsset ta)
    {
        if (package0 == null)
            return;

        SubpackageConfig[] configs = CsvImporter.Parser<SubpackageConfig>(ta.bytes);

        foreach (SubpackageConfig config in configs)
        {
            config.PackageLevel = packagelevel;

            // A repeated path replaces the earlier row, so two rows with the same type and name
            // keep only the later one.
            packages[config.FilePathName] = config;
        }
    }
}
