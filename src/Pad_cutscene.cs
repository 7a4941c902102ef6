/*
 * Runs the cutscene tutorial overlay. It shows, hides and locks the skill buttons held by
 * PlayerSkillUseController, and points a frame, arrow and guide sprite at a target. It also shows
 * timed kill tips, a scene-name texture, a typed-out ending and a countdown clock. A skill step
 * starts in ShowSkillTutorial, which hooks a press listener that sets a flag in skillclicked;
 * callers then poll isSkillClicked, which reads and clears it, and close the step with
 * SetThisGuildOver. Most show methods end with the inherited ShowPad. Update ticks the clock only
 * between StartClock and EndClock, and an expired clock opens the exit dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mogo.Util;
using Mogo.Game;

public class Pad_cutscene : PadBase 
{
    /// <summary>
    /// Resized to the guided widget's bounds plus 20 by SetFrameColliderPosition.
    /// </summary>
    public UISprite SelectFrame;
    public Transform Arrow;
    /// <summary>
    /// Centred on the guided widget and sized to its bounds plus 40; Arrow is placed relative to
    /// its local position.
    /// </summary>
    public UIWidget WidgetCollider;
    //指引时只显示的Button
    System.Action ButtonAction;
    //使用的技能序号
    int skillidex = 0;

    //技能book
    public GameObject bigskillicon;
    public GameObject smallskillicon;
    //闯关书
    public GameObject threeBooks;
    public bool ExpSkillBtnClicked = false;
    /// <summary>
    /// One flag per guided step, and only indices 0 to 4 are written here. Press listeners set a
    /// flag, and starting a step or reading it through isSkillClicked clears it.
    /// </summary>
    bool[] skillclicked = new bool[6];
    //力量闯关杀人提示
    public GameObject forcekilltipgo;
    //力量闯关杀人提示
    public UISprite KillTipSrprite;
    /// <summary>
    /// Id of the pending FrameTimerHeap timer that hides forcekilltipgo, or 0 when none is pending.
    /// </summary>
    uint hideforceTimer = 0;
    //皮风闯关杀人提示
    public GameObject pfkilltipgo;
    //皮风闯关杀人提示
    public UISprite pfKillTipSrprite;
    uint hidepfTimer = 0;

    //门派闯关杀人提示
    public GameObject mpskilltip;
    //门派闯关杀人提示
    public UISprite mpKillTipSrprite;
    uint hidempTimer = 0;

    //杀玩家击杀提示
    public GameObject killPfObj;
    //杀玩家击杀提示
    public UILabel killPfname;

    //副本名字提示
    public UITexture scenenametexture;
    //副本通关提示
    public GameObject endtexture;
    //副本通关提示
    public UITexture endt;
    /// <summary>
    /// Sprites revealed in list order by WordTyping through fillAmount; ShowEnd(false) sets them
    /// back to 0.
    /// </summary>
    public List<UISprite> endwordslist = new List<UISprite>();
    int index = 0;
    UISprite currentUISprite;
    /// <summary>
    /// Fill steps per second; WordTyping waits 1/charPerSecond seconds per step, so 3 gives about
    /// 0.33 s.
    /// </summary>
    public int charPerSecond = 3;
    /// <summary>
    /// Fill steps for the current sprite: its height over 50, rounded to nearest.
    /// </summary>
    int totalcount = 0;
    int currentWordIndex = 0;
    float currenttime = 0;

    //提示文字
    public UILabel showwords;

    //指引用图片
    public UISprite guidSprite;
    public GameObject guidgo;
    public GameObject joyStickIcon;
    public GameObject guiderParent;
    /// <summary>
    /// Moved onto a target in world space so its localPosition gives the target's position in guide
    /// space.
    /// </summary>
    public Transform guidWidgt;

    /// <summary>
    /// Empty override, so PadBase's Start body does not run for this pad.
    /// </summary>
    protected override void Start()
    {
    }

    /// <summary>
    /// Activates all six skill buttons and, when assigned, the switch-target button; the activeSelf
    /// checks only skip redundant SetActive calls.
    /// </summary>
    public void ShowAllSkillBtn()
    {
        if (!PlayerSkillUseController.Instance.skillbutton0.skillGo.activeSelf)
        {
            PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
        }
        if (!PlayerSkillUseController.Instance.skillbutton1.skillGo.activeSelf)
        {
            PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
        }
        if (!PlayerSkillUseController.Instance.skillbutton2.skillGo.activeSelf)
        {
            PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(true);
        }
        if (!PlayerSkillUseController.Instance.skillbutton3.skillGo.activeSelf)
        {
            PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(true);
        }
        if (!PlayerSkillUseController.Instance.skillbutton4.skillGo.activeSelf)
        {
            PlayerSkillUseController.Instance.skillbutton4.skillGo.SetActive(true);
        }
        if (!PlayerSkillUseController.Instance.skillbutton5.skillGo.activeSelf)
        {
            PlayerSkillUseController.Instance.skillbutton5.skillGo.SetActive(true);
        }

        if (PlayerSkillUseController.Instance.switchTargetBtn != null)
        {
            PlayerSkillUseController.Instance.switchTargetBtn.SetActive(true);
        }
    }
    /// <summary>
    /// Shows every button, then locks buttons 1 to 5 through LockSkill, leaving button 0 unlocked.
    /// </summary>
    public void ResetSkillBtn()
    {
        ShowAllSkillBtn();

        if (PlayerSkillUseController.Instance.switchTargetBtn != null)
        {
            PlayerSkillUseController.Instance.switchTargetBtn.SetActive(true);
        }

        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton1);
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton2);
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton3);
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton4);
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton5);
    }
    /// <summary>
    /// Hides buttons 1 to 5 and the switch-target button; button 0 is hidden only when
    /// includeNormal is true.
    /// </summary>
    public void CloseAllSkillBtn(bool includeNormal)
    {
        if (includeNormal)
        {
            PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(false);
        }

        if (PlayerSkillUseController.Instance.switchTargetBtn != null)
        {
            PlayerSkillUseController.Instance.switchTargetBtn.SetActive(false);
        }
        PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(false);
        PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(false);
        PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(false);
        PlayerSkillUseController.Instance.skillbutton4.skillGo.SetActive(false);
        PlayerSkillUseController.Instance.skillbutton5.skillGo.SetActive(false);
    }

    //step == 技能使用指引步骤
    //skillindex == 使用技能序号
    public void ShowSkillTutorial(int step, int skillindex, string tips)
    {
        // Each case shows only the buttons the step allows, hooks the taught button's listener,
        // clears that step's flag and aims the guide at it. An index outside 0 to 4 matches no
        // case, so only ShowPad and ShowTutorial run and skillidex keeps its old value.
        switch (skillindex)
        {
            case 0:
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
                // OnButton0Click removes itself on the first press, so each step counts a single
                // press.
                PlayerSkillUseController.Instance.skillbutton0.skillbtn.OnBtnPressed.AddListener(OnButton0Click);
                skillidex = 0;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, PlayerSkillUseController.Instance.skillbutton0.skillGo.transform);
                break;
            case 1:
                PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton1.skillbtn.OnBtnPressed.AddListener(OnButton1Down);
                skillidex = 1;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, PlayerSkillUseController.Instance.skillbutton1.skillGo.transform);
                break;
            case 2:
                PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton2.skillbtn.OnBtnPressed.AddListener(OnButton2Down);
                skillidex = 2;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, PlayerSkillUseController.Instance.skillbutton2.skillGo.transform);
                break;
            // Step 3 leaves button 3 alone on screen; OnButton3Down shows 0 to 2 again once it is
            // pressed.
            case 3:
                PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton3.skillbtn.OnBtnPressed.AddListener(OnButton3Down);
                skillidex = 3;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, PlayerSkillUseController.Instance.skillbutton3.skillGo.transform);
                break;
            case 4:
                PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(false);
                // Step 4 points at a temporary skill-use tip instead of a fixed button. The tip
                // triggers skill 1500 when valid, then brings buttons 0 to 3 back and ends the step.
                int tmp = LoadConfigManager.clientGeneralConfig.GetCurCarrAngerySkill(PlayerManager.characterInfo.carr);
                string skillName = SystemManager.database.GetLanguagePark("skillName", tmp.ToString());
                string skillIcon = LoadConfigManager.svrSkillConfig.GetSkillIconName(tmp);
                GameObject angeryBtn = UIToolTipManager.Instance.ToolSkillUseTip.AddSkillUseTip(skillIcon, skillName, () =>
                    {
                        if (PlayController.Instance != null && PlayController.Instance.IsValid())
                        {
                            PlayController.Instance.components.skillmgr.UseSpecificSkill(1500);
                        }
                        // Set before the guide is cleared, so a later isSkillClicked(4) returns
                        // true once.
                        skillclicked[4] = true;
                        SetThisGuildOver(CutsTutType.skill);
                        // A pad with neither leave button held the step alone (no level's): it goes.
                        if (!LevaBtn.activeSelf && !exitBtn.activeSelf)
                            ShowPad(false);
                        PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(true);
                        PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(true);
                        PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
                        PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
                    }, false);
                skillidex = 4;
                skillclicked[skillidex] = false;
                // The tip object returned by AddSkillUseTip is the guide target; SetSkillIconPos
                // changes nothing for index 4, so the skill icons keep their state.
                SetSkillGuid(skillidex, angeryBtn.transform);
                break;
        }
        // ShowTutorial returns early on an empty tips string, so ShowPad runs first to show the
        // pad either way.
        ShowPad();
        ShowTutorial(CutsTutType.skill, tips);
    }
    /// <summary>
    /// Places the guide sprite, the skill icon, and the frame, collider and arrow on trans.
    /// Direction 7 puts the arrow left of the target, rotated (7-1)*45 = 270 degrees.
    /// </summary>
    public void SetSkillGuid(int skillindex, Transform trans)
    {
        if (trans == null)
        {
            Debug.LogError("SetSkillGuid trans is null ");
            return;
        }
        SetGuidGoPos(trans);
        SetSkillIconPos(skillindex, trans);
        SetFrameColliderPosition(7, trans);
    }
    //skillpos == 0 表示获取第1个技能的坐标位置
    void SetSkillIconPos(int skillpos, Transform trans)
    {
        // Index 0 uses the big icon, other indices except 4 the small one, and index 4 leaves both
        // icons as they were.
        if (skillpos == 0)
        {
            bigskillicon.transform.position = trans.position;
            smallskillicon.SetActive(false);
            bigskillicon.SetActive(true);
        }
        else if (skillpos != 4)
        {
            smallskillicon.transform.position = trans.position;
            bigskillicon.SetActive(false);
            smallskillicon.SetActive(true);
        }
    }
    void OnButton0Click()
    {
        skillclicked[0] = true;
        PlayerSkillUseController.Instance.skillbutton0.skillbtn.OnBtnPressed.RemoveListener(OnButton0Click);
    }
    void OnButton1Down()
    {
        PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
        skillclicked[1] = true;
        PlayerSkillUseController.Instance.skillbutton1.skillbtn.OnBtnPressed.RemoveListener(OnButton1Down);
    }
    void OnButton2Down()
    {
        skillclicked[2] = true;
        PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton2.skillbtn.OnBtnPressed.RemoveListener(OnButton2Down);
    }
    void OnButton3Down()
    {
        skillclicked[3] = true;
        PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton3.skillbtn.OnBtnPressed.RemoveListener(OnButton3Down);
    }
    /// <summary>
    /// Read and clear: returns the flag and resets it, so a press is reported once; after
    /// OnButton2Down, isSkillClicked(2) gives true, then false. index must be 0 to 5.
    /// </summary>
    public bool isSkillClicked(int index)
    {
        bool boo = skillclicked[index];
        skillclicked[index] = false;
        return boo;
    }

    /// <summary>
    /// Hides the joystick icon, arrow, frame, skill icons and guide, then hides threeBooks and
    /// shows every skill button through OnClickExpBooks before showing the pad.
    /// </summary>
    public void ShowBooks()
    {
        if (joyStickIcon.activeSelf)
        {
            joyStickIcon.SetActive(false);
        }
        if (Arrow.gameObject.activeSelf)
        {
            Arrow.gameObject.SetActive(false);
        }
        if (SelectFrame.gameObject.activeSelf)
        {
            SelectFrame.gameObject.SetActive(false);
        }
        if (bigskillicon.activeSelf)
        {
            bigskillicon.SetActive(false);
        }
        if (smallskillicon.activeSelf)
        {
            smallskillicon.SetActive(false);
        }
        if (guidgo.activeSelf)
        {
            guidgo.SetActive(false);
        }
        OnClickExpBooks();
        ShowPad();
    }

    /// <summary>
    /// ExpSkillBtnClicked is set here and never reset in this class.
    /// </summary>
    public void OnClickExpBooks()
    {
        threeBooks.SetActive(false);
        ShowAllSkillBtn();
        ExpSkillBtnClicked = true;
    }

    //显示力量闯关杀人提示
    public void ShowForceKillTip(string index)
    {
        string name = string.Format("{0}{1}", "kill", index);
        forcekilltipgo.SetActive(true);
        KillTipSrprite.spriteName = name;
        KillTipSrprite.MakePixelPerfect();
        ShowPad();
        // Deleting the pending hide timer first makes a repeated tip restart the countdown,
        // instead of the older timer hiding the new tip early.
        if (hideforceTimer != 0)
        {
            FrameTimerHeap.DelTimer(hideforceTimer);
        }
        hideforceTimer = FrameTimerHeap.AddTimer(2000, 0, () =>
        {
            // Cleared on firing so the next call does not delete a timer that has already run.
            hideforceTimer = 0;
            if (forcekilltipgo.activeSelf)
            {
                forcekilltipgo.SetActive(false);
            }
        });
    }


    //显示皮风闯关杀人提示
    public void ShowPfKillTip(string index)
    {
        // Same flow as ShowForceKillTip, with prefix pfkill and its own timer.
        string name = string.Format("{0}{1}", "pfkill", index);
        pfkilltipgo.SetActive(true);
        pfKillTipSrprite.spriteName = name;
        pfKillTipSrprite.MakePixelPerfect();
        ShowPad();

        if (hidepfTimer != 0)
        {
            FrameTimerHeap.DelTimer(hidepfTimer);
        }
        hidepfTimer = FrameTimerHeap.AddTimer(2000, 0, () =>
        {
            hidepfTimer = 0;
            if (pfkilltipgo.activeSelf)
            {
                pfkilltipgo.SetActive(false);
            }
        });
    }

    //门派闯关提示
    public void ShowmpKillTip(string index)
    {
        // Prefix door; unlike the other two tips, no MakePixelPerfect call is made, so the sprite
        // keeps its current size.
        string name = string.Format("{0}{1}", "door", index);
        mpskilltip.SetActive(true);
        mpKillTipSrprite.spriteName = name;
        ShowPad();

        if (hidempTimer != 0)
        {
            FrameTimerHeap.DelTimer(hidempTimer);
        }
        hidempTimer = FrameTimerHeap.AddTimer(2000, 0, () =>
        {
            hidempTimer = 0;
            if (mpskilltip.activeSelf)
            {
                mpskilltip.SetActive(false);
            }
        });
    }

    //显示杀玩家提示
    public void showKillNameTip(int index)
    {
        // Joins the player's name, a fixed phrase, a class word picked by index 1 to 4, and a
        // closing word; any other index adds no class word.
        string tipsting = PlayerManager.characterInfo.name + "피풍성지에서 신무문을 공격하다.";
        switch (index)
        {
            //战士
            case 1:
                tipsting += "워리어";
                break;
            //法师
            case 2:
                tipsting += "로그";
                break;
            //弓箭手
            case 3:
                tipsting += "메이지";
                break;
            //奶妈
            case 4:
                tipsting += "클레릭";
                break;
        }
        
        tipsting += "제자";
        killPfname.text = tipsting;
        killPfObj.SetActive(true);
        ShowPad();
        // Invoke finds hideShowkillTip by name after 4 seconds, so renaming that method breaks the
        // hide without a compile error.
        Invoke("hideShowkillTip", 4);
    }
    public void hideShowkillTip()
    {
        killPfObj.SetActive(false);
    }
    public void ShowbwlKillTip()
    {
        // Reuses the pf tip with index 8, giving sprite pfkill8.
        ShowPfKillTip(string.Format("{0}", 8));
    }

    /// <summary>
    /// Showing loads the texture into SetSceneNameTexture as a callback; hiding unloads the named
    /// asset and hides the widget.
    /// </summary>
    public void ShowSceneName(bool show, string texturename)
    {
        if (show)
        {
            LuaHelper.LoadTexture(texturename, SetSceneNameTexture);
        }
        else
        {
            LuaHelper.UnloadObject(texturename);
            scenenametexture.gameObject.SetActive(false);
        }
    }
    private void SetSceneNameTexture(Texture2D txt)
    {
        // A null texture is ignored, so the widget stays as it was and the pad is not shown.
        if (txt != null)
        {
            scenenametexture.mainTexture = txt;
            scenenametexture.MakePixelPerfect();
            scenenametexture.gameObject.SetActive(true);
            ShowPad();
        }
    }

    /// <summary>
    /// Showing loads the end texture into SetEndTexure; hiding unloads it, hides the panel, resets
    /// every word sprite's fill to 0 for the next reveal and hides the pad.
    /// </summary>
    public void ShowEnd(bool show, string endname)
    {
        if (show)
        {
            LuaHelper.LoadTexture(endname,SetEndTexure);
            
        }
        else
        {
            LuaHelper.UnloadObject(endname);
            endtexture.SetActive(false);
            for (int i = 0; i < endwordslist.Count; i++)
            {
                endwordslist[i].fillAmount = 0;
            }
            ShowPad(false);
        }
    }
    /// <summary>
    /// Shows the end panel, hides the guide and starts the word reveal.
    /// </summary>
    void SetEndTexure(Texture2D txt)
    {
        endt.mainTexture = txt;
        endtexture.SetActive(true);
        guidgo.gameObject.SetActive(false);
        ShowPad();
        TypeWordStart();
    }

    void TypeWordStart()
    {
        index = 0;
        StopCoroutine(WordTyping());
        StartCoroutine(WordTyping());
    }

    /// <summary>
    /// Fills each sprite from 0 to 1 in totalcount + 1 steps, one per gap, then waits gap before
    /// the next sprite. With charPerSecond 3 the gap is about 0.33 s; a sprite 200 high gives
    /// totalcount (int)(4 + 0.5) = 4, so fills 0, 0.25, 0.5, 0.75 and 1 take about 1.7 s.
    /// </summary>
    IEnumerator WordTyping()
    {
        if (endwordslist.Count <= 0)
        {
            yield break;
        }
        index = 0;
        float gap = 1f / charPerSecond;
        while (index < endwordslist.Count)
        {
            currentUISprite = endwordslist[index];
            totalcount = (int)(currentUISprite.height / 50f + 0.5f);
            currentWordIndex = 0;
            currenttime = Time.time;
            while (currentWordIndex <= totalcount)
            {
                // Polled every frame; a step fires only once more than gap seconds have passed
                // since the last, so a slow frame delays steps rather than skipping them.
                if (Time.time - currenttime > gap)
                {
                    currenttime = Time.time;
                    currentUISprite.fillAmount = (float)currentWordIndex / (float)totalcount;
                    currentWordIndex++;
                }
                
                yield return null;
            }
            index++;
            yield return new WaitForSeconds(gap);
        }

    }


    //type = 1 显示使用技能之后的提示文字
    //type = 2 显示拖动摇杆之后的提示文字
    public void ShowTutorial(CutsTutType type,string tip)
    {
        // An empty tip returns before anything changes, so no guide, joystick icon or pad update
        // happens.
        if (string.IsNullOrEmpty(tip))
        {
            return;
        }
        showwords.text = tip;
        switch (type)
        {
            //摇杆文字
            case CutsTutType.joystick:
                Arrow.gameObject.SetActive(false);
                SelectFrame.gameObject.SetActive(false);
                joyStickIcon.SetActive(true);
                // Assigning onPress replaces any earlier press handler on the icon rather than
                // adding one.
                UIEventListener.Get(joyStickIcon).onPress = OnjoyPress;
                break;
            //使用技能文字
            case CutsTutType.skill:
                break;
            //走棋文字
            case CutsTutType.move:
                // A null target keeps the default local position (470, 30) in SetGuidGoPos.
                SetGuidGoPos(null);
                break;
        }
        guidgo.SetActive(true);
        ShowPad();
    }
    /// <summary>
    /// Picks a side from the target's local x. Negative x leaves the sprite unflipped, puts the
    /// parent at x 270 and the guide at pos.x + 310. Otherwise the sprite flips, the parent goes to
    /// -270 and the guide to pos.x - 310. Both add 130 to y, so a null target's (470, 30) gives
    /// (160, 160).
    /// </summary>
    void SetGuidGoPos(Transform target)
    {
        Vector3 pos = new Vector3(470, 30, 0);
        // Only the parent's y and z are kept; its x is replaced in either branch.
        Vector3 OriGuidPos = guiderParent.transform.localPosition;
        if (target != null)
        {
            // Moving guidWidgt in world space and reading localPosition converts the target into
            // guidWidgt's parent space.
            guidWidgt.position = target.position;
            pos = guidWidgt.localPosition;
        }
        if (pos.x < 0)
        {
            guidSprite.flip = UIBasicSprite.Flip.Nothing;   
            guiderParent.transform.localPosition = new Vector3(270, OriGuidPos.y, OriGuidPos.z); 
            guidgo.transform.localPosition = new Vector3(pos.x + 310, pos.y + 130, guidgo.transform.localPosition.z);
        }
        else
        {
            guidSprite.flip = UIBasicSprite.Flip.Horizontally;
            guiderParent.transform.localPosition = new Vector3(-270, OriGuidPos.y, OriGuidPos.z); 
            guidgo.transform.localPosition = new Vector3(pos.x - 310, pos.y + 130, guidgo.transform.localPosition.z);

        }
    }
    void OnjoyPress(GameObject go, bool ispress)
    {
        if (ispress)
        {
            joyStickIcon.SetActive(false);
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
    }
    public void DoGuildNow()
    {
        ShowPad();
    }

    /// <summary>
    /// Direction 1 to 8 maps to z rotations in 45-degree steps: 1 gives 0, 3 gives 90, 7 gives 270.
    /// </summary>
    Vector3 GetEulerAnglesByType(int dir)
    {
        return new Vector3(0, 0, (dir - 1) * 45);
    }
    //设置指引框的位置
    void SetFrameColliderPosition(int ArrowDir, Transform GoalTrs)
    {
        // Size from the relative bounds sets the arrow offset, which lands 60 past the widget's
        // edge on the chosen side; e.g. direction 7 and width 100 give Arrowoffsetw -50 - 60 =
        // -110.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(GoalTrs);
        float w = bounds.max.x - bounds.min.x;
        float h = bounds.max.y - bounds.min.y;
        // Offsets stay 0 for a direction outside 1 to 8, leaving the arrow on the collider centre.
        float Arrowoffsetw = 0;
        float Arrowoffseth = 0;
        //12 o'clock direction
        if (ArrowDir == 1)
        {
            Arrowoffseth = -h / 2 - 60;
        }
        //1 : 30 direction
        else if (ArrowDir == 2)
        {
            Arrowoffsetw = w / 2 + 60;
            Arrowoffseth = -h / 2 - 60;
        }
        //3 o'clock direction
        else if (ArrowDir == 3)
        {
            Arrowoffsetw = w / 2 + 60;
        }
        //4 : 30 direction
        else if (ArrowDir == 4)
        {
            Arrowoffsetw = w / 2 + 60;
            Arrowoffseth = h / 2 + 60;
        }
        //6 o'clock direction
        else if (ArrowDir == 5)
        {
            Arrowoffseth = h / 2 + 60;
        }
        //7 : 30 direction
        else if (ArrowDir == 6)
        {
            Arrowoffsetw = -w / 2 - 60;
            Arrowoffseth = h / 2 + 60;
        }
        //9 o'clock direction
        else if (ArrowDir == 7)
        {
            Arrowoffsetw = -w / 2 - 60;
        }
        //10 : 30 direction
        else if (ArrowDir == 8)
        {
            Arrowoffsetw = -w / 2 - 60;
            Arrowoffseth = -h / 2 - 60;
        }

        //判断获取的dounds值是否正确，在老的bounds数据没有推送下来的时候，获取的bounds值会为0
        if (bounds.center.x == 0)
        {
            bounds = NGUIMath.CalculateRelativeWidgetBounds(GoalTrs);
        }
        // Frame pads the bounds by 20 and the collider by 40, so 100 by 80 bounds give a 120 by
        // 100 frame and a 140 by 120 collider.
        SelectFrame.transform.position = new Vector3(GoalTrs.transform.position.x + bounds.center.x, GoalTrs.transform.position.y + bounds.center.y, -100);
        SelectFrame.width = (int) (bounds.max.x - bounds.min.x + 20);
        SelectFrame.height = (int) (bounds.max.y - bounds.min.y + 20);

        SelectFrame.gameObject.SetActive(true);
        WidgetCollider.transform.position = new Vector3(GoalTrs.transform.position.x + bounds.center.x, GoalTrs.transform.position.y + bounds.center.y, 0);
        WidgetCollider.SetDimensions((int) (bounds.max.x - bounds.min.x + 40), (int) (bounds.max.y - bounds.min.y + 40));

        Arrow.localEulerAngles = GetEulerAnglesByType(ArrowDir);
        // The arrow is offset in local space from the collider, so the collider must be moved
        // first.
        Vector3 ArrowPos = new Vector3(WidgetCollider.transform.localPosition.x + Arrowoffsetw, WidgetCollider.transform.localPosition.y + Arrowoffseth, WidgetCollider.transform.localPosition.z);
        Arrow.localPosition = ArrowPos;
        Arrow.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides the guide visuals, the force and pf kill tips and the end panel; the door tip, books,
    /// scene name, clock and pad stay as they are.
    /// </summary>
    public void SetThisGuildOver(CutsTutType cutsceneType)
    {
        if (joyStickIcon.activeSelf)
        {
            joyStickIcon.SetActive(false);
        }
        if (Arrow.gameObject.activeSelf)
        {
            Arrow.gameObject.SetActive(false);
        }
        if (SelectFrame.gameObject.activeSelf)
        {
            SelectFrame.gameObject.SetActive(false);
        }
        if (bigskillicon.activeSelf)
        {
            bigskillicon.SetActive(false);
        }
        if (smallskillicon.activeSelf)
        {
            smallskillicon.SetActive(false);
        }
        //力量闯关杀人提示
        if (forcekilltipgo.activeSelf)
        {
            forcekilltipgo.SetActive(false);
        }
        //皮风闯关杀人
        if (pfkilltipgo.activeSelf)
        {
            pfkilltipgo.SetActive(false);
        }
        if (guidgo.activeSelf)
        {
            guidgo.SetActive(false);
        }
        if (endtexture.activeSelf)
        {
            endtexture.SetActive(false);
        }
    }
    /// <summary>
    /// Hides what SetThisGuildOver hides plus threeBooks and the scene name, then hides the pad.
    /// Pending tip timers are not cancelled; when they fire they find the tip inactive and only
    /// clear their ids.
    /// </summary>
    public void ResetCutScenePad()
    {
        if (joyStickIcon.activeSelf)
        {
            joyStickIcon.SetActive(false);
        }
        if (Arrow.gameObject.activeSelf)
        {
            Arrow.gameObject.SetActive(false);
        }
        if (SelectFrame.gameObject.activeSelf)
        {
            SelectFrame.gameObject.SetActive(false);
        }
        if (bigskillicon.activeSelf)
        {
            bigskillicon.SetActive(false);
        }
        if (smallskillicon.activeSelf)
        {
            smallskillicon.SetActive(false);
        }
        //力量闯关杀人提示
        if (forcekilltipgo.activeSelf)
        {
            forcekilltipgo.SetActive(false);
        }
        //皮风闯关杀人
        if (pfkilltipgo.activeSelf)
        {
            pfkilltipgo.SetActive(false);
        }
        if (guidgo.activeSelf)
        {
            guidgo.SetActive(false);
        }
        if (endtexture.activeSelf)
        {
            endtexture.SetActive(false);
        }
        if (threeBooks.activeSelf)
        {
            threeBooks.SetActive(false);
        }
        if (scenenametexture.gameObject.activeSelf)
        {
            scenenametexture.gameObject.SetActive(false);
        }
        ShowPad(false);
    }

    //副本时间现实
    bool clockEnable = false;
    public GameObject clock;
    public UILabel timeRemain;
    public UILabel timeRemain2;
    /// <summary>
    /// End time in server seconds: integer cur_server_tm / 1000 plus length.
    /// </summary>
    public double _endTm;
    /// <summary>
    /// Refreshes the countdown every frame, only while StartClock has enabled it.
    /// </summary>
    void Update()
    {
        if (clockEnable)
        {
            onComptProcess();
        }
    }
    public void StartClock(float length)
    { 
        if(!clock.activeSelf)
        {
            clock.SetActive(true);
        }
        ShowPad();
        // E.g. cur_server_tm 125600 and length 90 give _endTm 125 + 90 = 215, and the labels show
        // get_time(90); the sub-second part is dropped.
        _endTm = NetSocket.Connection.cur_server_tm / 1000 + (double)length;
        clockEnable = true;
        long cur_server_tm = NetSocket.Connection.cur_server_tm / 1000;
        if (_endTm > cur_server_tm)
        {
            string time = UIUtility.get_time((uint)_endTm - (uint)cur_server_tm,true);
            timeRemain.text = time;
            timeRemain2.text = time;
        }
    }
    /// <summary>
    /// Stops the per-frame update and hides the clock; the labels keep their last text.
    /// </summary>
    public void EndClock()
    {
        clockEnable = false;
        if (clock.activeSelf)
        {
            clock.SetActive(false);
        }
    }
    void onComptProcess()
    {
        long cur_server_tm = NetSocket.Connection.cur_server_tm / 1000;
        if (_endTm > cur_server_tm)
        {
            string time = UIUtility.get_time((uint)_endTm - (uint)cur_server_tm, true);
            timeRemain.text = time;
            timeRemain2.text = time;
        }
        else
        {
            // Stopping the clock first means the expiry path runs once, so the exit dialog is
            // requested once instead of every frame.
            EndClock();
            OnClickExit();
        }
    }

    /// <summary>
    /// The skill-step 4 callback reads both buttons to decide whether to hide the pad.
    /// </summary>
    public GameObject LevaBtn;
    public GameObject exitBtn;
    /// <summary>
    /// Only the confirm callback plays the sound and leaves the level through OutLevel; cancel gets
    /// null.
    /// </summary>
    public void OnClickExit()
    {
        UIToolTipManager.Instance.ShowDialogTip("             나가시겠습니까?", delegate()
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            GameDataManager.levelData.OutLevel();
        }, null, false, "확인", "취소");
    }
    /// <summary>
    /// Swaps the leave button for the exit button and hides the clock, then clears the overlay;
    /// ShowPad comes last because ResetCutScenePad hides the pad.
    /// </summary>
    public void ShowExitForForce()
    {
        LevaBtn.SetActive(false);
        clock.SetActive(false);
        exitBtn.SetActive(true);
        ResetCutScenePad();
        ShowPad();
    }
    /// <summary>
    /// Restores the leave button and clock and hides the exit button, undoing ShowExitForForce for
    /// the next time the pad is enabled.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        LevaBtn.SetActive(true);
        clock.SetActive(true);
        exitBtn.SetActive(false);
    }
}
