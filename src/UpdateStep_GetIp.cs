using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// Update step 0: reads the channel's GameConfig from the asset server. It may name another
/// asset server ("AssetIp") and, when the server's package is newer than this one
/// ("ReleaseVersion"), where to get it ("ApkUrl"); then the platform step runs.
/// </summary>
public class UpdateStep_GetIp : UpdateStep_Base
{
    public static Action<string> Event_SetAssetIp;
    public static Action<string> Event_SetApkUrl;

    public UpdateStep_GetIp()
    {
        CurStep = Step.GetServerIp;
    }

    public override void Operation(string GameConfigPath, string assetIp)
    {
        base.Operation(GameConfigPath, assetIp);
        StepInfor.Mono.StartCoroutine(LoadGameConfig());
    }

    IEnumerator LoadGameConfig()
    {
        string path = ServerPath + GameConfigPath + "?" + UnityEngine.Random.Range(1, 1000);
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            ShowWWWError(www);
            ShowConfirm("网络异常", "连接服务器失败，请稍后重试。", "重试", delegate ()
            {
                Application.LoadLevel(Application.loadedLevel);
            }, "GameConfig error==>path:" + path + "==>www.error:" + www.error);
            yield break;
        }
        JsonData config = JsonMapper.ToObject(www.text);
        www.Dispose();
        if (UtilityTools.JsonDataContainsKey(config, "AssetIp") && !string.IsNullOrEmpty((string)config["AssetIp"]))
        {
            assetIp = (string)config["AssetIp"];
        }
        if (Event_SetAssetIp != null)
        {
            Event_SetAssetIp(assetIp);
        }
        if (UtilityTools.JsonDataContainsKey(config, "ReleaseVersion") && (int)config["ReleaseVersion"] > StepInfor.ReleaseVersion
            && UtilityTools.JsonDataContainsKey(config, "ApkUrl") && Event_SetApkUrl != null)
        {
            Event_SetApkUrl((string)config["ApkUrl"]);
        }
        Event_SkipToStep(Step.LoadPlatform);
    }
}
