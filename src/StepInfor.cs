/*
 * Holds the paths, file names, release number and host MonoBehaviour that UpdateManager.Start
 * fills once and hands to every update step.
 */
using UnityEngine;
public class StepInfor
{
    public string LocalAssetsPath;
    public string StreamingAssetsPath;
    public string StreamingAssetsDirectoryPath;
    public string ABDir;
    public int ReleaseVersion;
    public MonoBehaviour Mono;
    public string VersionNumberFileName;
    public string CurDownLoadFileInfor;
    public string head;
}
