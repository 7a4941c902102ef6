/*
 * Fills one chat-row prefab from a server chat message and plays any voice clip attached to it.
 * SetDate hands the message to isselfORSys, which picks one of three child layouts (self, other,
 * sys) from selfflag, tp, cid and errStr, activates it, and fills it through the helper methods of
 * the matching region. A body containing "yy=" is split into a duration and a voice path, which is
 * stored in yyselfpath or yyotherpath. The click handlers later play that path with background
 * music muted and restore the music flag in the SDK completion callback. isPlaying and the two
 * sprite animations are shared by the play handlers and StopSound.
 */
using NetSocket.Request;
using System;
using UnityEngine;

/// <summary>
/// Plain data holder for a channel's display name, its color text and its type code.
/// </summary>
public class channel_styles
{
	public string name;
	public string color;
	public uint tp;
}

public class ShowChatPrebab : MonoBehaviour
{
    public UILabel selfname;

    public GameObject selfvip;
    public UILabel selfcampname;
    public RichText selftalktable;

    public UISprite selfheadsprite;
    public UISprite selftalktype;
    public UILabel selftaikto;
    public UILabel s2oname;
    public UISprite selTalkbg;

    public UILabel selTalklable;
    public GameObject selTxt;
    public GameObject selYy;
    public UILabel selfYYTime;
    public UISprite selfTTbg;
    public UISpriteAnimation selfuiani;
    /// <summary>
    /// Voice path for the self layout, set by _settalk; when it is empty, OnClickSelfYY does
    /// nothing.
    /// </summary>
    private string yyselfpath;

    public UILabel othername;

    public GameObject othervip;
    public UILabel othercampname;
    public RichText othertalktable;
    public UISprite otherheadsprite;
    public UISprite othertalktype;
    public UISprite otherTalkbg;
    public UILabel otherTalklable;
    public GameObject otherTxt;
    public GameObject otherYy;
    public UILabel otherYYTime;
    public UISprite otherTTbg;
    public UISpriteAnimation otheruiani;
    private string yyotherpath;

    public RichText Systalktable;
    public UISprite Sysrheadsprite;

    public GameObject self;
    public GameObject other;
    public GameObject sys;

    /// <summary>
    /// playername and cid are captured in isselfORSys and read later by OnClickHead.
    /// </summary>
    private string playername;
    private uint cid;
    private uint playcamp;
    /// <summary>
    /// True only while a clip started by this row is playing, so StopSound stops SDK playback only
    /// for this row's own clip.
    /// </summary>
    private bool isPlaying = false;
    private string Tocolor;

    /// <summary>
    /// Stops SDK playback only if this row started it, but always rewinds and pauses both speaker
    /// animations so each icon returns to its first frame.
    /// </summary>
    public void StopSound()
    {
        if (isPlaying)
        {
            YunVaSDK_YuYin.Instance.RecordStopPlayRequest();
        }

        isPlaying = false;

        otheruiani.ResetToBeginning();
        otheruiani.Pause();

        selfuiani.ResetToBeginning();
        selfuiani.Pause();
    }

    public void onClickOtherYY()
    {
        if (!string.IsNullOrEmpty(yyotherpath))
        {
            bool needPlay;

            // needPlay is the inverse of the music setting and is read before BlMusicStop is
            // forced to true. The callback writes needPlay back, so with music on (true), needPlay
            // is false and music is un-muted when the clip ends.
            if (GameDataManager.systemData._systemData["music"]._bool)
            {
                needPlay = false;
            }
            else
            {
                needPlay = true;
            }

            GameManager.audioManager.BlMusicStop = true;
            GUIManager.chattingroomPanel.StopPlaySound();
            isPlaying = true;
            otheruiani.Play();

            // For other players' messages the path goes in the second argument slot; OnClickSelfYY
            // passes its path in the first slot instead.
            YunVaSDK_YuYin.Instance.RecordStartPlayRequest(null, yyotherpath, delegate
            {
                GameManager.audioManager.BlMusicStop = needPlay;
                isPlaying = false;
                otheruiani.ResetToBeginning();
                otheruiani.Pause();
            });
        }
    }

    /// <summary>
    /// Same flow as onClickOtherYY, but it uses the self path, the self animation and the first
    /// argument slot of the play request.
    /// </summary>
    public void OnClickSelfYY()
    {
        if (!string.IsNullOrEmpty(yyselfpath))
        {
            bool needPlay;

            if (GameDataManager.systemData._systemData["music"]._bool)
            {
                needPlay = false;
            }
            else
            {
                needPlay = true;
            }

            GameManager.audioManager.BlMusicStop = true;
            GUIManager.chattingroomPanel.StopPlaySound();

            isPlaying = true;
            selfuiani.Play();
            YunVaSDK_YuYin.Instance.RecordStartPlayRequest(yyselfpath, null, delegate
            {
                GameManager.audioManager.BlMusicStop = needPlay;
                isPlaying = false;
                selfuiani.ResetToBeginning();
                selfuiani.Pause();
            });
        }
    }

    public void SetDate(s2c_chat_msg data)
    {
        isselfORSys(data);
        // Pausing both animations after layout keeps a newly filled row from showing a running
        // speaker icon.
        otheruiani.Pause();
        selfuiani.Pause();
    }

    /// <summary>
    /// Routing: selfflag 1 gives the self layout, shown as a whisper when tp is 5. Any other
    /// selfflag checks errStr 1 first (system), then tp 6 (system text from chatData), then tp 5 or
    /// anything else (other layout).
    /// </summary>
    void isselfORSys(s2c_chat_msg msg)
    {
        cid = msg.cid;
        playername = msg.nm;

        if (msg.selfflag == 1)
        {
            if (msg.tp != 5)
            {
                if (msg.tp == 2)
                {
                    _settalk (msg.msg);
                }
                else
                {
                    _settalk (msg.msg);
                }
                _setvip(msg.vip);
                _settalktype(msg.tp);
                _setcamp(msg.camp);
                // The sender name is wrapped in an NGUI color tag and closed with "[-]" so the
                // colon shares the color.
                _setname("[E5BE22]" + playername + ":[-]");
                _setHead(msg);
                self.SetActive(true);
                other.SetActive(false);
                sys.SetActive(false);
                selftaikto.gameObject.SetActive(false);
                s2oname.gameObject.SetActive(false);
            }
            else
            {
                // A self whisper with cid 0 sets nothing and toggles no layout, so the row keeps
                // whatever state it had.
                if (msg.cid != 0)
                {
                    _settalk (msg.msg);
                    _setvip(msg.vip);
                    _settalktype(msg.tp);
                    _setcamp(msg.camp);
                    _setHead(msg);
                    // In the whisper layout, selfname shows wispername, selftaikto shows the
                    // localized "to" text and s2oname shows the sender's own name.
                    if (!string.IsNullOrEmpty(msg.wispername))
                    {
                        string tocolorname = string.Empty;
                        _setname(tocolorname + msg.wispername + ":");
                    }
                    _setTO(SystemManager.database.GetLanguagePark("chat", "text_to"));
                    _setTOother("[E5BE22]" + playername + ":[-]");
                    s2oname.gameObject.SetActive(true);
                    selftaikto.gameObject.SetActive(true);
                    self.SetActive(true);
                    other.SetActive(false);
                    sys.SetActive(false);
                }
            }
        }
        else
        {
            // Camp 1 and camp 2 each get their own color tag; any other camp leaves the prefix
            // empty, so the name is shown in the label's default color.
            string tocolorOther = string.Empty;
            if (msg.camp == 1)
            {
                tocolorOther = "[00CBFE]";
            }
            else if (msg.camp == 2)
            {
                tocolorOther = "[FF0000]";
            }
            cid = msg.cid;
            // errStr is tested before tp, so an errStr of 1 forces the system layout whatever the
            // message type.
            if (msg.errStr == 1)
            {
                _setSystalktype(msg.tp);
                _setSystalktable(msg.msg);
                self.SetActive(false);
                other.SetActive(false);
                sys.SetActive(true);
            }
            else if (msg.tp == 6)
            {
                _setSystalktype(msg.tp);
                // Prefers the "msg" entry of the variant from getSpecData and falls back to
                // getSpecText when the variant is null or lacks that key.
                Cross.Variant returnVar = GameDataManager.chatData.getSpecData(msg);
                if (returnVar != null && returnVar.ContainsKey("msg"))
                {
                    _setSystalktable((string)returnVar["msg"]);
                }
                else
                {
                    _setSystalktable(GameDataManager.chatData.getSpecText(msg));
                }
                self.SetActive(false);
                other.SetActive(false);
                sys.SetActive(true);
            }
            else if (msg.tp == 5)
            {
                _setothername(tocolorOther + msg.nm + ":");
                _setotherHead(msg);
                _setothercampname(msg.camp);
                _setothervip(msg.vip);
                _setothertalktype(msg.tp);
                _setothertalktable(msg.msg);
                self.SetActive(false);
                other.SetActive(true);
                sys.SetActive(false);
            }
            else
            {
                _setothername(tocolorOther + msg.nm + ":");
                _setotherHead(msg);
                _setothercampname(msg.camp);
                _setothervip(msg.vip);
                _setothertalktype(msg.tp);
                if (msg.tp == 2)
                {
                    _setothertalktable(msg.msg);
                }
                else
                {
                    _setothertalktable(msg.msg);
                }
                self.SetActive(false);
                other.SetActive(true);
                sys.SetActive(false);
            }
        }
    }

    #region Self
    private void _setHead(s2c_chat_msg msg)
    {
        // Head sprite name joins career, sex and camp; for example carr 3, sex 1, camp 2 gives
        // "head_3_1_2".
        selfheadsprite.spriteName = "head_" + msg.carr + "_" + msg.sex + "_" + msg.camp;
    }
    private void _setname(string txt)
    {
        if (base.name != null)
        {
            selfname.text = txt;
        }
    }
    private void _setcamp(uint camp)
    {
        // Camps other than 1 or 2 leave the label's previous text in place, which matters because
        // rows are refilled by SetDate.
        if (selfcampname != null)
        {
            if (camp == 1)
            {
                selfcampname.text = "zheng";
            }
            else if (camp == 2)
            {
                selfcampname.text = "xie";
            }
        }
    }
    private void _setvip(uint flag)
    {
        if (selfvip != null)
        {
            // The name label's x position depends on whether the VIP icon is shown: 12 with the
            // icon, 50 without, with y fixed at 38.
            if (flag > 0)
            {
                selfname.transform.localPosition = new Vector3(12f, 38f, 0f);
                selfvip.SetActive(true);
            }
            else
            {
                selfname.transform.localPosition = new Vector3(50f, 38f, 0f);
                selfvip.SetActive(false);
            }
        }
    }
    private void _settalktype(uint tp)
    {
        if (selftalktype != null)
        {
            string spriteName = UIUtility.GetnamebyType((int)tp);
            Tocolor = "[E6A1D3]";
            // If GetnamebyType returns null, the channel sprite keeps its previous name.
            if (spriteName != null)
            {
                selftalktype.spriteName = spriteName;
            }
        }
    }

    private void _settalk(string txt)
    {
        // Clearing the path first means a plain-text message leaves OnClickSelfYY with nothing to
        // play.
        yyselfpath = string.Empty;
        if (txt.Contains("yy="))
        {
            string[] strs = txt.split("yy=");
            // Voice bodies need at least three pieces: index 1 is read as milliseconds and index 2
            // as the clip path. For example, "5000" gives time 5 (integer division, so 2500 gives
            // 2), the label 5" and a background width of 110. With fewer pieces neither the text
            // object nor the voice object is toggled.
            if (strs.Length > 2)
            {
                selTxt.gameObject.SetActive(false);
                selYy.gameObject.SetActive(true);
                yyselfpath = strs[2];
                int time = strs[1].ToInt() / 1000;
                selfYYTime.text = time + "\"";
                selfTTbg.width = 100 + time * 2;
            }
        }
        else
        {
            selTxt.gameObject.SetActive(true);
            selYy.gameObject.SetActive(false);
            if (selftalktable != null)
            {
                selftalktable.SetText(txt);
                // Invoke looks the method up by its string name, so renaming ReSizeselftalktable
                // silently stops the collider resize that runs 0.5 s later.
                base.Invoke("ReSizeselftalktable", 0.5f);
            }
        }
    }

    private void ReSizeselftalktable()
    {
        selftalktable.ResizeCollider();
    }

    private void _setTO(string txt)
    {
        if (selftaikto != null)
        {
            selftaikto.text = txt;
        }
    }
    private void _setTOother(string txt)
    {
        if (s2oname != null)
        {
            s2oname.text = txt;
        }
    }

    #endregion

    #region Others

    private void _setotherHead(s2c_chat_msg msg)
    {
        // Uses the same "head_carr_sex_camp" naming as _setHead, but on the other-player sprite.
        otherheadsprite.spriteName = "head_" + msg.carr + "_" + msg.sex + "_" + msg.camp;
    }
    private void _setothername(string txt)
    {
        if (othername != null)
        {
            othername.text = txt;
        }
    }
    private void _setothercampname(uint camp)
    {
        if (othercampname != null)
        {
            if (camp == 1)
            {
                othercampname.text = "zheng";
            }
            else if (camp == 2)
            {
                othercampname.text = "xie";
            }
        }
    }
    private void _setothervip(uint flag)
    {
        if (othervip != null)
        {
            // Mirrors _setvip with a mirrored x offset: -13 with the VIP icon, -49 without, and y
            // fixed at 37.7.
            if (flag > 0)
            {
                othername.transform.localPosition = new Vector3(-13f, 37.7f, 0f);
                othervip.SetActive(true);
            }
            else
            {
                othername.transform.localPosition = new Vector3(-49f, 37.7f, 0f);
                othervip.SetActive(false);
            }
        }
    }

    private void _setothertalktype(uint tp)
    {
        if (othertalktype != null)
        {
            string spriteName = UIUtility.GetnamebyType((int)tp);
            if (spriteName != null)
            {
                othertalktype.spriteName = spriteName;
            }
        }
    }

    /// <summary>
    /// Same "yy=" parsing as _settalk, but it fills the other-player voice widgets and yyotherpath.
    /// </summary>
    private void _setothertalktable(string txt)
    {
        yyotherpath = string.Empty;
        if (txt.Contains("yy="))
        {
            string[] strs = txt.split("yy=");
            if (strs.Length > 2)
            {
                otherTxt.gameObject.SetActive(false);
                otherYy.gameObject.SetActive(true);
                yyotherpath = strs[2];
                int time = strs[1].ToInt() / 1000;
                otherYYTime.text = time + "\"";
                otherTTbg.width = 100 + time * 2;
            }
        }
        else
        {
            otherTxt.gameObject.SetActive(true);
            otherYy.gameObject.SetActive(false);
            if (othertalktable != null)
            {
                othertalktable.SetText(txt);
                // The string passed to Invoke must match ReSizeothertalktable exactly for the
                // delayed collider resize to run.
                base.Invoke("ReSizeothertalktable", 0.5f);
            }
        }
    }

    private void ReSizeothertalktable()
    {
        othertalktable.ResizeCollider();
    }

    /// <summary>
    /// Builds a link such as "openui_checkTip_&lt;name&gt;_&lt;cid&gt;" from the fields that
    /// isselfORSys stored.
    /// </summary>
    public void OnClickHead()
    {
        UrlTrigger.Linkfun("openui_checkTip_" + playername + "_" + cid);
    }

    #endregion

    #region System
    /// <summary>
    /// The body is empty, so system rows get no channel-type sprite update.
    /// </summary>
    private void _setSystalktype(uint tp)
    {

    }
    private void _setSystalktable(string txt)
    {
        // Null or empty text skips both SetText and the resize, which here is delayed 0.8 s rather
        // than 0.5 s.
        if (Systalktable != null && !string.IsNullOrEmpty(txt))
        {
            Systalktable.SetText(txt);
            base.Invoke("ReSizeSystalktable", 0.8f);
        }
    }

    private void ReSizeSystalktable()
    {
        Systalktable.ResizeCollider();
    }
    #endregion

    /// <summary>
    /// Destroys the whole row GameObject, including all three layouts.
    /// </summary>
    public void DestorySelfObj()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

}
