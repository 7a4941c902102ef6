/*
 * Runs a reusable prompt dialog. Show clears old callbacks, shows either a cancel or a close
 * button, sets the text and button captions, and stores new sure and cancel callbacks. OnClickSure
 * and OnClickCancel hide the dialog, tell UIToolTipManager to hide tooltips, run their stored
 * callback and play a click sound. OnClickGo takes a link from the shown text and then goes the
 * sure route.
 */
using System;
using UnityEngine;

public class UIToolDialogTip : MonoBehaviour
{
    public UILabel labTitle;
    public GameObject quxiao;
    public GameObject guanbi;
    public GameObject queding;
    public UILabel sureLabel;
    public UILabel cacelLabel;
    private string tempUrl;


    private event Action ActionOnSure;  // 当确定时的对应事件
    private event Action ActionOnCancel; // 当取消时对应的操作


    /// <summary>
    /// 显示隐藏
    /// </summary>
    /// <param name="isShow"></param>
    public void Show(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }


    /// <summary>
    /// 显示对话框
    /// </summary>
    /// <param name="title"></param>
    /// <param name="sure"></param>
    /// <param name="cancel"></param>
    public void Show(string title, Action sure, Action cancel, bool isCancle = false, string surStr ="确定", string cacelStr = "取消")
    {
        // Clearing first is needed because += below would otherwise keep callbacks from an earlier
        // Show, and they would fire again.
        ActionOnSure = null;
        ActionOnCancel = null;
       
        this.gameObject.SetActive(true);
        if (isCancle)
        {
            //取消
            guanbi.SetActive(false);
            quxiao.SetActive(true);
            // With a cancel button shown, the sure button moves left to x -103.4; otherwise it
            // sits near the centre at x -0.4.
            queding.transform.localPosition = new Vector3(-103.4f, -106.9f, 0);
        }
        else
        {
            //关闭
            quxiao.SetActive(false);
            guanbi.SetActive(true);
            queding.transform.localPosition = new Vector3(-0.4f, -106.9f, 0);
        }
        // Turns literal backslash-n pairs into real line breaks; tempUrl keeps this converted text
        // for OnClickGo.
        this.labTitle.text = title.Replace("\\n", Environment.NewLine);
        tempUrl = labTitle.text;

        if (sure != null)
        {
            this.ActionOnSure += sure;
        }

        if (cancel != null)
        {
            this.ActionOnCancel += cancel;
        }

        this.sureLabel.text = surStr;
        this.cacelLabel.text = cacelStr;
    }

    /// <summary>
    /// 点击确定按钮时触发的回调方法
    /// </summary>
    public void OnClickSure()
    {
        this.gameObject.SetActive(false);
        UIToolTipManager.Instance.SetToolTipsHide();
        if (this.ActionOnSure != null)
        {
            this.ActionOnSure();
        }

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);

        // controlmanager goes back to the local origin only when PadBase's active list is null or
        // empty.
        if (PadBase.activePadBaseListClone == null || PadBase.activePadBaseListClone.Count == 0)
        {
            GUIManager.Instance.controlmanager.transform.localPosition = new Vector3(0, 0, 0);
        }
    }


    public void OnClickGo()
    {
        if (this.tempUrl.IndexOf("[url=") > -1)
        {
            // For "see [url=abc]here", index points just past "[url=" and endIndex at the next
            // "]", giving "abc"; with no closing "]" endIndex is -1 and nothing happens.
            int index = this.tempUrl.IndexOf("[url=") + 5;
            int endIndex = this.tempUrl.IndexOf("]", index);
            if (endIndex > index)
            {
                string url = this.tempUrl.Substring(index, endIndex - index);
                UrlTrigger.Linkfun(url);
                OnClickSure();
            }
        }
    }

    /// <summary>
    /// 点击关闭按钮时候调用的回调方法
    /// </summary>
    public void OnClickCancel()
    {
        this.gameObject.SetActive(false);
        UIToolTipManager.Instance.SetToolTipsHide();

        // Unlike OnClickSure, the position reset runs before the callback.
        if (PadBase.activePadBaseListClone == null || PadBase.activePadBaseListClone.Count == 0)
        {
            GUIManager.Instance.controlmanager.transform.localPosition = new Vector3(0, 0, 0);
        }

        if (this.ActionOnCancel != null)
        {
           
            this.ActionOnCancel();
        }

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
}
