using UnityEngine;

/// <summary>
/// Update step 1: when GetIp found a newer package, the platform side downloads and installs it
/// (it reports its progress to UpdateManager's AndroidToUnityMess* messages, and cancelling
/// reloads the scene); otherwise the version check runs.
/// </summary>
public class UpdateStep_LoadPlatform : UpdateStep_Base
{
    static string apkUrl;

    public UpdateStep_LoadPlatform()
    {
        CurStep = Step.LoadPlatform;
    }

    public static void SetApkUrl(string url)
    {
        apkUrl = url;
    }

    public override void Operation(string GameConfigPath, string assetIp)
    {
        base.Operation(GameConfigPath, assetIp);
        if (string.IsNullOrEmpty(apkUrl))
        {
            Event_SkipToStep(Step.CheckVersionNumber);
            return;
        }
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("DownloadApk", apkUrl);
    }
}
