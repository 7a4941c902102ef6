/*
 * Base type of the update steps: one static StepInfor shared by all steps, static events through
 * which a step reports its Step, asks the manager to start another step or reports completion, and
 * a virtual Operation that stores the config path and host and then announces CurStep.
 */
using System;
using UnityEngine;
public class UpdateStep_Base
{
    /// <summary>
    /// The manager's ShowUI chooses its display from these values.
    /// </summary>
    public enum Step
    {
        GetServerIp,
        LoadPlatform,
        CheckVersionNumber,
        CompareAndLoadFiles,
        WaitForDownLoadFiles,
        DownLoadFiles,
        End,
    }

    public string GameConfigPath;
    public static StepInfor StepInfor;
    public Step CurStep;
    public static Action<Step> Event_CurStepInfor;
    public static Action<Step> Event_SkipToStep;
    public static Action<bool> Event_AllComplete;
    public string assetIp;

    public string RRFileName = "rr.unity3d";
    public string LocalRRFileName = "rr.dat";
    public string ReleaseVersionName = "ReleaseVersion.txt";
    /// <summary>
    /// Reads the static StepInfor, so it throws until InitState has run.
    /// </summary>
    public string ServerPath { get { return "http://" + assetIp + StepInfor.ABDir; } }
    public static void InitState(StepInfor stepInfor)
    {
        StepInfor = stepInfor;
    }
    public virtual void Operation(string GameConfigPath, string assetIp)
    {
        this.GameConfigPath = GameConfigPath;
        this.assetIp = assetIp;
        // The event may have no subscribers, for example after the manager's OnDestroy.
        if (Event_CurStepInfor != null)
        {
            Event_CurStepInfor(CurStep);
        }
    }

    public void ShowConfirm(string title, string content, string confirmText, Action confirmAction, string str_logContent = "update Error")
    {
        Mogo.Util.LoggerHelper.Warning(str_logContent, true);
        ConfirmDialogUpdate.Instance.ShowConfirm(title, content, confirmText, confirmAction);
    }

    public void ShowWWWError(WWW www)
    {
        Mogo.Util.LoggerHelper.Info(www.url + "\n" + www.error, true);
    }
}
