using UnityEngine;

/// <summary>
/// The asset tools' settings (the editor menu's page): where the bundles are read from and copied
/// to, which platforms, copy the files or only list them, what to print, and where the missing-file
/// logs for AnalysisTXTFile are. Set when constructed, so the tools find it from their Awake.
/// </summary>
public class SourceToolMenu : MonoBehaviour
{
    public static SourceToolMenu instance;

    /// <summary>Folder holding the platform bundle folders; empty for StreamingAssets.</summary>
    public string fatherSourceFilePath;
    /// <summary>Folder to copy into; empty for the project's MY_TargetDirectory.</summary>
    public string fatherTargetFilePath;
    public bool PCPlatfor = true;
    public bool androidPlatfor;
    /// <summary>True: copy the bundles; false: only write the JSON lists of them.</summary>
    public bool getSourceOrList = true;
    public bool ifAnalysis = true;
    public bool printTitleList;
    public bool printSelectPathOnly;
    public string selectPath;
    public bool getDeepFileTitle;
    public bool changeListLine;
    /// <summary>Folder of the copy logs AnalysisTXTFile sorts, and the name of the text it writes there.</summary>
    public string analysisTxtPath;
    public string analysisTxtFileName = "MissFiles";

    public SourceToolMenu()
    {
        instance = this;
    }
}
