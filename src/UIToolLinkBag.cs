/*
 * Tooltip that offers a shortcut to one of three forge pages, chosen by the link name passed to
 * show. show picks the button handler, button text, level caption and help text for that name. It
 * then resets the level and attribute labels to placeholders and fills them from BagLinkInfo,
 * unless a not-open message is given. Each button handler opens ForgePanel on its own page and
 * hides the tooltips; the soul handler first checks the player's level against open-system data.
 */
using UnityEngine;

public class UIToolLinkBag : MonoBehaviour
{
    public UILabel Title;
    public UILabel curlevel;
    public UILabel curlevelDesc;
    public UILabel nextlevel;

    public UILabel curatt;
    public UILabel nextatt;

    public UILabel CurLvL;
    public UILabel NotOpen;

    public GameObject Btn;
    public UILabel BtnLabel;
    public UILabel HelpStr;

    private UIEventListener listener;

    /// <summary>
    /// Index 0, 1 and 2 belong to the first, second and third link name checked in show.
    /// </summary>
    private string[] BtnStrs = new string[] { "강화", "인첸트", "혼력부여" };
    private string[] LabelDesc = new string[] { "현재 강화등급", "현재 인첸트등급", "현재 혼력등급" };

    public void Awake()
    {
        this.listener = UIEventListener.Get(Btn);
        if (this.listener == null)
        {
            UnityEngine.Debug.LogError("there is no UIEventListener on " + Btn.name);
            return;
        }


    }

    void OnclickStrengthenTip(GameObject go)
    {
        // Opens ForgePanel on page 0 and hides the tooltips; OnclickInlayTip does the same with
        // page 1.
        GUIManager.ForgePanel.ShowPad(true, 0);
        UIToolTipManager.Instance.SetToolTipsHide(); 
    }

    void OnclickInlayTip(GameObject go)
    {
        GUIManager.ForgePanel.ShowPad(true, 1);
        UIToolTipManager.Instance.SetToolTipsHide(); 
    }

    void OnclickSoulTip(GameObject go)
    {
        // Page data for ids 5 and 5 gives the level at which this feature opens; below it, a popup
        // names that level and the forge panel is not opened.
        OpenSystemPageData pageInfo = SystemManager.database.getOpenSystemPageDataById(5, 5);
        if (PlayerManager.characterInfo.level < pageInfo.OpenLevel)
        {
            UIToolTipManager.Instance.ShowPopTipMessage("혼력부여는" + pageInfo.OpenLevel + "레벨에 사용가능합니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
            return;
        }
        GUIManager.ForgePanel.ShowPad(true, 5);
        UIToolTipManager.Instance.SetToolTipsHide(); 
    }

    public void show(string name, BagLinkInfo info, bool isshow, string notopen)
    {
        if (isshow)
        {
            this.Btn.SetActive(true);
            // An unknown name leaves the button active with the handler and texts from an earlier
            // call.
            if (name == "강화연결")
            {
                this.listener = UIEventListener.Get(Btn);
                this.listener.onClick = OnclickStrengthenTip;
                this.BtnLabel.text = this.BtnStrs[0];
                this.curlevelDesc.text = this.LabelDesc[0];
                this.HelpStr.text = "착용중인 장비를 강화하여 추가능력치를 획득 하세요.";
            }
            else if (name == "인첸트연결")
            {
                this.listener = UIEventListener.Get(Btn);
                this.listener.onClick = OnclickInlayTip;
                this.BtnLabel.text = this.BtnStrs[1];
                this.curlevelDesc.text = this.LabelDesc[1];
                this.HelpStr.text = "착용중인 장비에 보석을 장착하여 추가능력치를 획득 하세요.";
            }
            else if (name == "혼력부여연결")
            {
                this.listener = UIEventListener.Get(Btn);
                this.listener.onClick = OnclickSoulTip;
                this.BtnLabel.text = this.BtnStrs[2];
                this.curlevelDesc.text = this.LabelDesc[2];
                this.HelpStr.text = "착용중인 장비에 영혼을 부여하여 추가능력치를 획득 하세요";
            }
            this.Title.text = name;
            // Placeholder texts are set first, so any empty field in info keeps its placeholder
            // instead of the previous item's value.
            this.curlevel.text = "0등급";
            this.CurLvL.text = "0등급";
            this.nextlevel.text = "없음";

            this.curatt.text = "없음";
            this.nextatt.text = "없음";
            // A non-empty notopen text replaces the details and info is not read at all, so info
            // is only needed when notopen is null or empty.
            if (!string.IsNullOrEmpty(notopen))
            {
                this.NotOpen.gameObject.SetActive(true);
                this.NotOpen.text = notopen;                
            }
            else
            {
                this.NotOpen.gameObject.SetActive(false);
                if (!string.IsNullOrEmpty(info.curlevel))
                {
                    this.curlevel.text = info.curlevel + "등급";
                    this.CurLvL.text = info.curlevel + "등급";
                }
                if (!string.IsNullOrEmpty(info.nextlevel))
                {
                    this.nextlevel.text = info.nextlevel + "등급";
                }
                if (!string.IsNullOrEmpty(info.curAtt))
                {
                    this.curatt.text = info.curAtt;
                }
                if (!string.IsNullOrEmpty(info.nextAtt))
                {
                    this.nextatt.text = info.nextAtt;
                }
            }
            this.gameObject.SetActive(true);
        }
        else
        {
            // Hiding clears the title and hides the button, but leaves the other labels to be
            // reset by the next show.
            this.Title.text = string.Empty;
            this.Btn.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    public void OnClickClose()
    {
        // Closing is passed to UIToolTipManager.OnClick rather than hiding this object itself.
        UIToolTipManager.Instance.OnClick();
    }

}
