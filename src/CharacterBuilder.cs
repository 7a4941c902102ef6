/*
 * Runs the character creation and selection screen. On Start it shows the selection panel when the
 * shared character list has entries and the creation panel otherwise, then loads the "land0" scene
 * and an atlas and plays the intro animation for the chosen class and sex. Models, camera anchors,
 * weapons and effects are looked up by reflection on CharBuildSceneBinds fields whose names are
 * built from class and sex numbers, so the carr, sex and currPage fields decide which scene
 * objects move. Create and delete send network messages; when offline they reconnect first and
 * store themselves in EnterDo so they run again later. Entering sets DoCheckConfig, which Update
 * polls until config loading finishes, then loads atlases, tears the scene down and loads
 * maplevel.
 */
using UnityEngine;
using System.Collections;
using NetSocket.Request;
using UnityEngine.SceneManagement;
using Mogo.Util;
using Mogo.Game;

public class CharacterBuilder : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
    /// it is destroyed.
    /// </summary>
    private static CharacterBuilder _instance = null;
    public static CharacterBuilder instance { get { return _instance; } }

    void Awake()
    {
        _instance = GetComponent<CharacterBuilder>();

        // Starting at slot 0 means a delete or enter that happens before any character toggle
        // fires acts on the first entry of the list.
        SystemManager.instance.selectIndex = 0;
        SystemManager.database.Initial(true);
    }

    #region 属性信息
    #region GameObject
    /// <summary>
    /// The builder and chooser panels are switched as a pair; currPage records which one is meant
    /// to be showing (0 builder, 1 chooser).
    /// </summary>
    public GameObject mCharBuilderPanel;
    public GameObject mCharChoosePanel;

    public GameObject mChoseCampDialog;

    public UISprite mJobTop;
    public UISprite mJobDown;

    /// <summary>
    /// ShowCharList shows these by list size: with one character 2 to 4 are shown, with two 3 and
    /// 4, with three or more only 4; mChar_1 is only ever hidden here.
    /// </summary>
    public GameObject mChar_1;
    public GameObject mChar_2;
    public GameObject mChar_3;
    public GameObject mChar_4;

    /// <summary>
    /// OnClickChar turns each toggle's object name into a list index by stripping "char_c_", so the
    /// name suffix must be the zero-based position of the entry this row displays.
    /// </summary>
    public GameObject mChar_c_1;
    public UILabel mChar_c_1_job;
    public UILabel mChar_c_1_level;
    public UISprite mChar_c_1_head;
    public GameObject mChar_c_2;
    public UILabel mChar_c_2_job;
    public UILabel mChar_c_2_level;
    public UISprite mChar_c_2_head;
    public GameObject mChar_c_3;
    public UILabel mChar_c_3_job;
    public UILabel mChar_c_3_level;
    public UISprite mChar_c_3_head;
    public UILabel mCharName;
    public GameObject mChar_c_4;
    public UILabel mChar_c_4_job;
    public UILabel mChar_c_4_level;
    public UISprite mChar_c_4_head;
    public GameObject sexToggleParent;
    /// <summary>
    /// DoRandomCarr searches this object's child toggles for the one named "btn_job" plus the class
    /// number.
    /// </summary>
    public GameObject carrToggleParent;
    public GameObject campToggleParent;
    public UIInput playerName;
    public Camera UiCamera;

    public UIPanel mask;
    /// <summary>
    /// Hidden in Start and shown once a create request is sent.
    /// </summary>
    public UIPanel createBox;

    /// <summary>
    /// Shown by SetTips and hidden again by Update once tipsTime has counted down.
    /// </summary>
    public UIPanel tipsPanel;
    public UILabel tipsText;

    public UIPanel delTip;

    #endregion

    #region String attribute
    /// <summary>
    /// Seconds left before the tip closes; SetTips sets it to 2 and Update subtracts the frame
    /// time.
    /// </summary>
    private float tipsTime = 0f;
    /// <summary>
    /// Scene loaded by _DoEnterGame; loginlevel below is loaded by DoBack.
    /// </summary>
    public string maplevel = "FreedomStar";
    public string loginlevel = "LoginStep";
    #endregion
    #region uint attribute
    /// <summary>
    /// Class number; PlayCharacterAni and the bind field names use it directly, and the random pick
    /// yields 1 to 3.
    /// </summary>
    private uint carr = 1;
    /// <summary>
    /// Stored as 0 or 1; PlayCharacterAni adds one to build bind field names, so 0 maps to suffix
    /// _1 and 1 to _2.
    /// </summary>
    private uint sex = 0;
    /// <summary>
    /// Set by OnToggleCamp and written to the log when a character is created.
    /// </summary>
    private uint camp = 0;

    /// <summary>
    /// 0 means the creation page and 1 the selection page; PlayCharacterAni and OnJshowComplate
    /// branch on it.
    /// </summary>
    private uint currPage = 0;
    #endregion
    #region float attribute
    //显示动画时间
    private float charShowTime;
    /// <summary>
    /// Camera Z values: the show position is applied after every animation switch, and the idle one
    /// once OnJshowComplate3 sees enough time has passed.
    /// </summary>
    public float camIdlePosition =  3.3f;
    public float camShowPosition = 6.65f;
	/// <summary>
	/// Seconds after RestAllPos before OnJshowComplate3 may move the camera back to the idle
	/// position.
	/// </summary>
	private float showAnimationTime = 2.0f;
    /// <summary>
    /// charShowTime above is set from Time.time in RestAllPos and compared in OnJshowComplate3.
    /// </summary>
    private float cacheTime;
    #endregion
    #region bool attribute
    /// <summary>
    /// Gates drag rotation: cleared when a show animation starts and set by OnJshowComplate2.
    /// </summary>
    private bool playdone = false;
    #endregion
    #region string attribute
    private string lastSexName = "male";
    /// <summary>
    /// OnClickJob compares the clicked button name with this to ignore a click on the class that is
    /// already selected.
    /// </summary>
    private string lastJobName = "btn_job0";
    #endregion
    #region obj attribute
    /// <summary>
    /// Drag surfaces: dragobj feeds rotation on the selection page and dragobj2 on the creation
    /// page.
    /// </summary>
    public GameObject dragobj;
    public GameObject dragobj2;
    #endregion
    #region int attribute
    #endregion
    #region bool attribute
    /// <summary>
    /// Once cleared by SetParticleUnshow, no show effect is turned on again for the rest of this
    /// screen.
    /// </summary>
    private bool canPlayParticle = true;

    #endregion
    #region uint attribute

    /// <summary>
    /// Id of the pending TimerHeap callback that starts the fps check, or 0 when none is pending.
    /// </summary>
    private uint fpsTimer = 0;
    #endregion
    #endregion


    #region  Initial
    /// <summary>
    /// Loads the atlas by its lowercased name in a coroutine and points the replacement of
    /// mJobTop's atlas at it, so sprites using that NGUI reference atlas draw from the loaded one.
    /// A null result is logged and is still assigned. DestroyChacterBuildScene unloads the same
    /// lowercased name.
    /// </summary>
    private void LoadCharBuildAtlas()
    {
        string path = "CharBuilder_Atlas";
        StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(path.ToLower(), (atlas) =>
        {
            if (atlas == null)
            {
                Debug.LogError("xiazai shibai===" + path.ToLower());
            }
            LoggerHelper.Info("   download CharBuilder_Atlas over ");
            mJobTop.atlas.replacement = atlas;
        }));
    }


    /// <summary>
    /// Cancelling the pending timer keeps its callback from starting an fps check after this screen
    /// is gone.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
        if (GameManager.Instance != null)
        {
            GameManager.Instance.StopFpsCheck();
        }

        if (fpsTimer != 0)
        {
            TimerHeap.DelTimer(fpsTimer);
            fpsTimer = 0;
        }
    }

    public void OnClickDel()
    {
        delTip.gameObject.SetActive(true);
    }

    /// <summary>
    /// Offline, it sets the reconnect flags, stores itself in EnterDo and reconnects to the current
    /// server; Update later calls EnterDo, which runs this method again. Online, it deletes the
    /// character at selectIndex in the list that ShowCharList sorted. The confirm dialog closes in
    /// both cases.
    /// </summary>
    public void OnClickSureDel()
    {
        if (!NetworkManager.ClientHandle.IsConnected)
        {
            NetworkManager.ClientHandle.needReConnect = true;
            NetworkManager.ClientHandle.reChose = true;
            NetworkManager.ClientHandle.EnterDo = OnClickSureDel;
            StartCoroutine(SystemManager.instance.DoEnter(SystemManager.serverList[SystemManager.sid]));
        }
        else
        {
            var msg = new c2s_delete_char();
            msg.cid = (uint)SystemManager.instance.mCharList[(int)SystemManager.instance.selectIndex].cid;
            NetworkManager.ClientHandle.Send(msg);
        }
        delTip.gameObject.SetActive(false);
    }

    public void OnClickCancelDel()
    {
        delTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// The tip stays visible for two seconds; a new call replaces the text and restarts the count.
    /// </summary>
    public void SetTips(string str)
    {
        tipsPanel.gameObject.SetActive(true);
        tipsText.text = str;
        tipsTime = 2f;

    }

    void Start()
    {
        // The page picked here is the one DoloadScene later uses to decide which character to
        // animate.
        if (SystemManager.instance.mCharList.Count > 0)
        {
            NGUITools.SetActive(mCharChoosePanel, true);
            NGUITools.SetActive(mCharBuilderPanel, false);
            currPage = 1;
        }
        else
        {
            NGUITools.SetActive(mCharBuilderPanel, true);
            NGUITools.SetActive(mCharChoosePanel, false);
            currPage = 0;
            playerName.value = string.Empty;
        }

        GameManager.audioManager.BlMusicStop = false;
        GameManager.audioManager.BlSoundStop = false;
        GameManager.audioManager.MusicVolume = 50;
        GameManager.audioManager.SoundVolume = 100;
        createBox.gameObject.SetActive(false);
        // When the list is empty this also picks a random class and starts PlayCharacterAni; if
        // the binds object is not in the scene yet, that call only yields once, and DoloadScene
        // starts the animation again after land0 has loaded.
        ShowCharList();
        LoggerHelper.Info("  start down load CharBuilder_Atlas" + Time.realtimeSinceStartup);
        StartCoroutine(DoloadScene("land0"));
        // The atlas load runs alongside the scene load; neither waits for the other.
        LoadCharBuildAtlas();
        if (GameManager.Instance != null)
        {
            GameManager.Instance.CacheShadow();
        }

        if (PreLoadUIManager.Instance != null)
        {
            PreLoadUIManager.Instance.StartPreloadUI();
        }

        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("start_09_character");
    }

    /// <summary>
    /// Waits for land0, then marks loading step 8 of 8 and plays the first animation. On the
    /// selection page this is the first list entry, which is the most recent after sorting; on the
    /// creation page it is the current carr and sex. Finally it schedules the fps check through
    /// TimerHeap, keeping the timer id in fpsTimer so OnDestroy can cancel it.
    /// </summary>
    IEnumerator DoloadScene(string sceneName)
    {
        yield return StartCoroutine(LoadScene(sceneName));

        GameManager.audioManager.LoadMapMusics(0);
        SystemManager.Loading.UpadteStep(8, 8);
        PlatformSdkManager.Instance.SDKEventPoint("Game_CharBuild_Load_Step_8");

        if (currPage == 1)
        {
            StartCoroutine(PlayCharacterAni((int)SystemManager.instance.mCharList[0].carr, (int)SystemManager.instance.mCharList[0].sex));
        }
        else
        {
            StartCoroutine(PlayCharacterAni((int)carr, (int)sex));
        }
        SdkHelper.instence.ShowCafe();
        PlatformSdkManager.Instance.SDKEventPoint("Game_CharBuild_Load_End");
        fpsTimer = TimerHeap.AddTimer(2500, 0, () =>
        {
            // SetParticleUnshow is passed as the fps-check callback; the timer id is reset once
            // the callback has run.
            GameManager.Instance.InitialFpsCheck(SetParticleUnshow);
            fpsTimer = 0;
        });
    }

    /// <summary>
    /// Yields one frame first. An empty name is logged and ends the coroutine, and otherwise the
    /// asset bundle request is polled once per frame until IsDone. After loading, the UI camera is
    /// switched off and on again, and the terrain manager, if present, is told to unload the same
    /// scene name.
    /// </summary>
    IEnumerator LoadScene(string sceneName)
    {
        yield return null;
        if (string.IsNullOrEmpty(sceneName))
        {
            Debug.Log(sceneName + " obj is empty");
            yield break;
        }
        LoggerHelper.Info("begin load land" + sceneName + Time.realtimeSinceStartup);
        var ab = GameManager.assetBundleNew.CreatScene(sceneName, true);
        while (!ab.IsDone)
        {
            yield return null;
        }

        UiCamera.enabled = false;
        UiCamera.enabled = true;
        if (GameManager.terrainWorldManager != null)
        {
            GameManager.terrainWorldManager.UnloadScene(sceneName);
        }

        LoggerHelper.Info("end load land" + sceneName + Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Clears the name field. SetSexByCarr calls this, so changing class also erases any typed
    /// name.
    /// </summary>
    public void OnClickRandomName()
    {
        playerName.value = string.Empty;

    }

    public void OnClickRandomPalyName()
    {
        playerName.value = getPlayerName();
    }

    /// <summary>
    /// Uses the boy list when sex is 0 and the girl list otherwise; Random.Range with int arguments
    /// excludes its upper bound. The chosen list must not be empty for the lookup to succeed.
    /// </summary>
    private string getPlayerName()
    {
        int ilen = 0;
        string name_ = string.Empty;

        if (sex == 0)
        {
            ilen = Random.Range(0, SystemManager.database.Surname_boyname_List.Count - 1);
            name_ = SystemManager.database.Surname_boyname_List[ilen];
        }
        else
        {
            ilen = Random.Range(0, SystemManager.database.Surname_girlname_List.Count - 1);
            name_ = SystemManager.database.Surname_girlname_List[ilen];
        }


        return name_;
    }

    /// <summary>
    /// Returns an empty string for 0; otherwise the number is wrapped in brackets with a suffix,
    /// e.g. 3 gives "(3랜덤)".
    /// </summary>
    private string getCarrLvl(uint carrlvl)
    {
        string retName = string.Empty;

        if (carrlvl > 0)
        {
            retName = "(" + carrlvl + "랜덤)";
        }

        return retName;
    }

    //随机选择职业
    private void DoRandomCarr()
    {
        // Random.Range(1, 4) with ints returns 1, 2 or 3. lastJobName is updated as well, so
        // clicking the now-selected job button does nothing.
        carr = (uint)Random.Range(1, 4);
        lastJobName = "btn_job" + carr;

        // Derives sex from the class and clears the name field before the toggles and animation
        // are updated.
        SetSexByCarr(carr);

        // Brings the job toggles into line with the random pick: the matching button is switched
        // on through both value and Set(true), and every other one is switched off.
        UIToggle[] ALLButoon = carrToggleParent.GetComponentsInChildren<UIToggle>();
        for (int i = 0; i < ALLButoon.Length; i++)
        {
            if (ALLButoon[i].name == "btn_job" + carr)
            {
                ALLButoon[i].value = true;
                ALLButoon[i].Set(true);
            }
            else
            {
                ALLButoon[i].value = false;
            }
        }


        StartCoroutine(PlayCharacterAni((int)carr, (int)sex));
    }

    /// <summary>
    /// Hides every slot and row, sorts the shared list by descending last (values 5, 9, 7 become 9,
    /// 7, 5), then fills as many rows as there are characters, up to four. With no characters it
    /// switches to the creation page and picks a random class. In every other case the first row's
    /// toggle ends up selected, which runs OnClickChar for entry 0.
    /// </summary>
    public void ShowCharList(bool isdel = false)
    {
        LoggerHelper.Info("ShowCharList" + SystemManager.instance.mCharList.Count);
        mChar_1.SetActive(false);
        mChar_2.SetActive(false);
        mChar_3.SetActive(false);
        mChar_4.SetActive(false);

        mChar_c_1.SetActive(false);
        mChar_c_2.SetActive(false);
        mChar_c_3.SetActive(false);
        mChar_c_4.SetActive(false);

        SystemManager.instance.mCharList.Sort(
            (small, big) =>
            {
                return big.last.CompareTo(small.last);
            }
            );

        // The empty list lands on the creation page with a random class already animating.
        if (SystemManager.instance.mCharList.Count == 0) //没有角色
        {
            NGUITools.SetActive(mCharChoosePanel, false);
            NGUITools.SetActive(mCharBuilderPanel, true);
            currPage = 0;
            DoRandomCarr();
        }

        else if (SystemManager.instance.mCharList.Count == 1) //有角色 进入选择界面
        {
            // With one character the remaining three slots are shown, and only the first row is
            // filled.
            mChar_2.SetActive(true);
            mChar_3.SetActive(true);
            mChar_4.SetActive(true);


            mChar_c_1.SetActive(true);
            // If the first toggle is already on, Set(true) would not fire OnClickChar, so it is
            // called here directly (as OnClickBack does). Otherwise Set(true) fires it.
            if (mChar_c_1.GetComponent<UIToggle>().value == true)
            {
                UIToggle.current = mChar_c_1.GetComponent<UIToggle>();
                OnClickChar();
                UIToggle.current = null;
                // The name is also written by OnClickChar; setting it here as well covers both
                // branches.
                mCharName.text = SystemManager.instance.mCharList[0].name;
            }
            else
            {
                mChar_c_1.GetComponent<UIToggle>().Set(true);
                mCharName.text = SystemManager.instance.mCharList[0].name;
            }

            // Clears the other rows so that only entry 0 stays selected.
            mChar_c_2.GetComponent<UIToggle>().Set(false);
            mChar_c_3.GetComponent<UIToggle>().Set(false);
            mChar_c_4.GetComponent<UIToggle>().Set(false);

            // The job label comes from the language table under the key "carr_" plus the class,
            // and the level label is the number followed by a fixed suffix.
            mChar_c_1_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[0].carr);
            mChar_c_1_level.text = SystemManager.instance.mCharList[0].lvl + "레벨";
            // Camp 0 uses a sex-only head sprite; any other camp uses class, sex and camp, e.g.
            // class 2, sex 1, camp 3 gives "head_2_1_3".
            if (SystemManager.instance.mCharList[0].camp == 0)
            {
                mChar_c_1_head.spriteName = "head_" + SystemManager.instance.mCharList[0].sex;
            }
            else
            {
                mChar_c_1_head.spriteName = "head_" + SystemManager.instance.mCharList[0].carr + "_" + SystemManager.instance.mCharList[0].sex + "_" + SystemManager.instance.mCharList[0].camp;
            }
        }

        else if (SystemManager.instance.mCharList.Count == 2)
        {
            // With two characters slots 3 and 4 are shown, and rows 1 and 2 are filled from
            // entries 0 and 1.
            mChar_3.SetActive(true);
            mChar_4.SetActive(true);
            mChar_c_1.SetActive(true);
            if (mChar_c_1.GetComponent<UIToggle>().value == true)
            {
                UIToggle.current = mChar_c_1.GetComponent<UIToggle>();
                OnClickChar();
                UIToggle.current = null;
                mCharName.text = SystemManager.instance.mCharList[0].name;
            }
            else
            {
                mChar_c_1.GetComponent<UIToggle>().Set(true);
                mCharName.text = SystemManager.instance.mCharList[0].name;
            }
            mChar_c_2.GetComponent<UIToggle>().Set(false);
            mChar_c_3.GetComponent<UIToggle>().Set(false);
            mChar_c_4.GetComponent<UIToggle>().Set(false);

            mChar_c_1_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[0].carr);
            mChar_c_1_level.text = SystemManager.instance.mCharList[0].lvl + "레벨";
            if (SystemManager.instance.mCharList[0].camp == 0)
            {
                mChar_c_1_head.spriteName = "head_" + SystemManager.instance.mCharList[0].sex;
            }
            else
            {
                mChar_c_1_head.spriteName = "head_" + SystemManager.instance.mCharList[0].carr + "_" + SystemManager.instance.mCharList[0].sex + "_" + SystemManager.instance.mCharList[0].camp;
            }

            // Row 2 is filled from entry 1 with the same label and head sprite rules as row 1.
            mChar_c_2.SetActive(true);
            mChar_c_2_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[1].carr);
            mChar_c_2_level.text = SystemManager.instance.mCharList[1].lvl + "레벨";
            if (SystemManager.instance.mCharList[1].camp == 0)
            {
                mChar_c_2_head.spriteName = "head_" + SystemManager.instance.mCharList[1].sex;
            }
            else
            {
                mChar_c_2_head.spriteName = "head_" + SystemManager.instance.mCharList[1].carr + "_" + SystemManager.instance.mCharList[1].sex + "_" + SystemManager.instance.mCharList[1].camp;
            }
        }

        else if (SystemManager.instance.mCharList.Count == 3)
        {
            // With three characters only slot 4 is shown, and rows 1 to 3 are filled from entries
            // 0 to 2.
            mChar_4.SetActive(true);
            mChar_c_1.SetActive(true);

            if (mChar_c_1.GetComponent<UIToggle>().value == true)
            {
                UIToggle.current = mChar_c_1.GetComponent<UIToggle>();
                OnClickChar();
                UIToggle.current = null;
                mCharName.text = SystemManager.instance.mCharList[0].name;
            }
            else
            {
                mChar_c_1.GetComponent<UIToggle>().Set(true);
                mCharName.text = SystemManager.instance.mCharList[0].name;
            }


            mChar_c_2.GetComponent<UIToggle>().Set(false);
            mChar_c_3.GetComponent<UIToggle>().Set(false);
            mChar_c_4.GetComponent<UIToggle>().Set(false);

            mChar_c_1_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[0].carr);
            mChar_c_1_level.text = SystemManager.instance.mCharList[0].lvl + "레벨";
            if (SystemManager.instance.mCharList[0].camp == 0)
            {
                mChar_c_1_head.spriteName = "head_" + SystemManager.instance.mCharList[0].sex;
            }
            else
            {
                mChar_c_1_head.spriteName = "head_" + SystemManager.instance.mCharList[0].carr + "_" + SystemManager.instance.mCharList[0].sex + "_" + SystemManager.instance.mCharList[0].camp;
            }

            mChar_c_2.SetActive(true);
            mChar_c_2_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[1].carr);
            mChar_c_2_level.text = SystemManager.instance.mCharList[1].lvl + "레벨";
            if (SystemManager.instance.mCharList[1].camp == 0)
            {
                mChar_c_2_head.spriteName = "head_" + SystemManager.instance.mCharList[1].sex;
            }
            else
            {
                mChar_c_2_head.spriteName = "head_" + SystemManager.instance.mCharList[1].carr + "_" + SystemManager.instance.mCharList[1].sex + "_" + SystemManager.instance.mCharList[1].camp;
            }

            mChar_c_3.SetActive(true);
            mChar_c_3_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[2].carr);
            mChar_c_3_level.text = SystemManager.instance.mCharList[2].lvl + "레벨";
            if (SystemManager.instance.mCharList[2].camp == 0)
            {
                mChar_c_3_head.spriteName = "head_" + SystemManager.instance.mCharList[2].sex;
            }
            else
            {
                mChar_c_3_head.spriteName = "head_" + SystemManager.instance.mCharList[2].carr + "_" + SystemManager.instance.mCharList[2].sex + "_" + SystemManager.instance.mCharList[2].camp;
            }
        }

        else if (SystemManager.instance.mCharList.Count >= 4)
        {
            mChar_4.SetActive(true);
            // Entries past the fourth are only logged; rows exist for the first four only.
            if (SystemManager.instance.mCharList.Count > 4)
            {
                LoggerHelper.Info("mCharList .count is not correct " + SystemManager.instance.mCharList.Count);
            }
            mChar_c_1.SetActive(true);

            if (mChar_c_1.GetComponent<UIToggle>().value == true)
            {
                UIToggle.current = mChar_c_1.GetComponent<UIToggle>();
                OnClickChar();
                UIToggle.current = null;
                mCharName.text = SystemManager.instance.mCharList[0].name;
            }
            else
            {
                mChar_c_1.GetComponent<UIToggle>().Set(true);
                mCharName.text = SystemManager.instance.mCharList[0].name;
            }
            mChar_c_2.GetComponent<UIToggle>().Set(false);
            mChar_c_3.GetComponent<UIToggle>().Set(false);
            mChar_c_4.GetComponent<UIToggle>().Set(false);

            mChar_c_1_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[0].carr);
            mChar_c_1_level.text = SystemManager.instance.mCharList[0].lvl + "레벨";
            if (SystemManager.instance.mCharList[0].camp == 0)
            {
                mChar_c_1_head.spriteName = "head_" + SystemManager.instance.mCharList[0].sex;
            }
            else
            {
                mChar_c_1_head.spriteName = "head_" + SystemManager.instance.mCharList[0].carr + "_" + SystemManager.instance.mCharList[0].sex + "_" + SystemManager.instance.mCharList[0].camp;
            }
            mChar_c_2.SetActive(true);
            mChar_c_2_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[1].carr);
            mChar_c_2_level.text = SystemManager.instance.mCharList[1].lvl + "레벨";
            if (SystemManager.instance.mCharList[1].camp == 0)
            {
                mChar_c_2_head.spriteName = "head_" + SystemManager.instance.mCharList[1].sex;
            }
            else
            {
                mChar_c_2_head.spriteName = "head_" + SystemManager.instance.mCharList[1].carr + "_" + SystemManager.instance.mCharList[1].sex + "_" + SystemManager.instance.mCharList[1].camp;
            }

            mChar_c_3.SetActive(true);
            mChar_c_3_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[2].carr);
            mChar_c_3_level.text = SystemManager.instance.mCharList[2].lvl + "레벨";
            if (SystemManager.instance.mCharList[2].camp == 0)
            {
                mChar_c_3_head.spriteName = "head_" + SystemManager.instance.mCharList[2].sex;
            }
            else
            {
                mChar_c_3_head.spriteName = "head_" + SystemManager.instance.mCharList[2].carr + "_" + SystemManager.instance.mCharList[2].sex + "_" + SystemManager.instance.mCharList[2].camp;
            }

            mChar_c_4.SetActive(true);
            mChar_c_4_job.text = SystemManager.database.GetLanguagePark("carr", "carr_" + SystemManager.instance.mCharList[3].carr);
            mChar_c_4_level.text = SystemManager.instance.mCharList[3].lvl + "레벨";
            if (SystemManager.instance.mCharList[3].camp == 0)
            {
                mChar_c_4_head.spriteName = "head_" + SystemManager.instance.mCharList[3].sex;
            }
            else
            {
                mChar_c_4_head.spriteName = "head_" + SystemManager.instance.mCharList[3].carr + "_" + SystemManager.instance.mCharList[3].sex + "_" + SystemManager.instance.mCharList[3].camp;
            }
        }

    }


    /// <summary>
    /// Sex is not chosen directly here; SetSexByCarr derives it from the class.
    /// </summary>
    public void OnToggleSex()
    {
    }

    /// <summary>
    /// The clicked button's name minus "btn_job" becomes the class, e.g. "btn_job3" gives class 3,
    /// which SetSexByCarr maps to sex 1. A click on the current class is ignored.
    /// </summary>
    public void OnClickJob()
    {
        if (lastJobName != UIButton.current.name)
        {
            carr = UIButton.current.name.Replace("btn_job", string.Empty).ToUint();
            lastJobName = UIButton.current.name;

            SetSexByCarr(carr);

            StartCoroutine(PlayCharacterAni((int)carr, (int)sex));
        }
    }


    /// <summary>
    /// 根据限定调整性别
    /// </summary>
    private void SetSexByCarr(uint carr)
    {
        // Classes 1 and 2 give sex 0 and any other class gives 1; the name field is then cleared
        // by OnClickRandomName.
        uint lastSex = 0;
        if (carr == 1 || carr == 2)
        {
            lastSex = 0;
        }
        else
        {
            lastSex = 1;
        }

        if (lastSex != sex)
        {
            sex = lastSex;
        }

        OnClickRandomName();

    }



    /// <summary>
    /// Sets the two description sprites for classes 1 to 4; any other value leaves both unchanged.
    /// </summary>
    void ChangeJobinfo()
    {
        if (carr == 1)
        {
            mJobTop.spriteName = "高防御-群攻";
            mJobDown.spriteName = "御敌当先，冲锋陷阵";
        }
        else if (carr == 2)
        {
            mJobTop.spriteName = "高爆发-高闪避";
            mJobDown.spriteName = "剑客介绍";
        }
        else if (carr == 3)
        {
            mJobTop.spriteName = "高输出-高愤怒";
            mJobDown.spriteName = "枪客介绍";
        }
        else if (carr == 4)
        {
            mJobTop.spriteName = "远程-治疗高血量";
            mJobDown.spriteName = "医生介绍";
        }

    }

    /// <summary>
    /// Stores the class and sex, then adds one to the sex so it matches the bind field suffixes:
    /// class 3 with sex 1 looks up "char_3_2" and "cameraPos_3_2". The work runs synchronously when
    /// the coroutine starts. It resets every model and weapon, hides this class's weapon, shows the
    /// model at charPos_0_0, attaches UIDragRotation and moves the camera to camShowPosition. Every
    /// built name must be a public field of CharBuildSceneBinds, since Type.GetField(string) finds
    /// public members only and GetValue is then called on its result.
    /// </summary>
    IEnumerator PlayCharacterAni(int _carr, int _sex)
    {
        carr = (uint)_carr;
        sex = (uint)_sex;
        _sex++;

        if (FindGameBind() != null)
        {
            playdone = false;
            CloseAllParticle();
            RestAllPos();
            HidCarrWeapon(_carr);
            // Creation page: this only runs while the bound main camera is active, and the
            // cameraPos field only needs to be non-null.
            if (currPage == 0)
            {
                var main_camera = FindGameBind().MainCamera;
                if (main_camera != null && main_camera.activeSelf)
                {

                    var field2 = FindGameBind().GetType().GetField("cameraPos_" + _carr + "_" + _sex);
                    Transform targetTf = field2.GetValue(FindGameBind()) as Transform;
                    if (targetTf != null)
                    {
                        Vector3 tmpPos = targetTf.position;
                        Vector3 targetRotation = targetTf.eulerAngles;
                        mCharBuilderPanel.SetActive(false);
                        var field_model = FindGameBind().GetType().GetField("char_" + _carr + "_" + _sex);
                        GameObject model = field_model.GetValue(FindGameBind()) as GameObject;
                        // onMovecomplete moves the model, starts its show animation and brings
                        // back the creation panel through OnJshowComplate.
                        onMovecomplete(model);
                        if (model.GetComponent<UIDragRotation>() == null)
                        {
                            _dragRotate = model.AddComponent<UIDragRotation>();
                        }
                        else
                        {
                            _dragRotate = model.GetComponent<UIDragRotation>();
                        }
                        // The handler is removed before it is added, so repeated animation
                        // switches leave exactly one subscription on the drag surface.
                        UIEventListener.Get(dragobj2).onDrag -= OnDragObject;
                        UIEventListener.Get(dragobj2).onDrag += OnDragObject;
                    }
                }

            }
            else//选择界面切换动作
            {
                // Selection page: the model is placed and triggered here directly instead of
                // through onMovecomplete, with its sound and effect.
                mCharChoosePanel.SetActive(true);
                mCharBuilderPanel.SetActive(false);

                var field = FindGameBind().GetType().GetField("charPos_0_0");
                Transform tf = field.GetValue(FindGameBind()) as Transform;
                var field2 = FindGameBind().GetType().GetField("char_" + _carr + "_" + _sex);
                GameObject tf2 = field2.GetValue(FindGameBind()) as GameObject;

                if (tf2.GetComponent<UIDragRotation>() == null)
                {
                    _dragRotate = tf2.AddComponent<UIDragRotation>();
                }
                else
                {
                    _dragRotate = tf2.GetComponent<UIDragRotation>();
                }
                UIEventListener.Get(dragobj).onDrag -= OnDragObject;
                UIEventListener.Get(dragobj).onDrag += OnDragObject;
                StopSound();
                GameManager.audioManager.PlayPeristSoundWithName("charcreat", "cj_cj_" + _carr + "_" + _sex, false, false);
                if (tf != null && tf2 != null)
                {
                    tf2.SetActive(true);
                    tf2.transform.position = tf.position;
                    tf2.GetComponent<Animator>().SetTrigger("Jshow");

                }
                PlayParticle(tf2.name);
            }
            // Switching the UI camera off and on again follows every character change, in the same
            // way as after the scene load.
            UiCamera.enabled = false;
            UiCamera.enabled = true;
            ChangeCamPositionZ(camShowPosition);
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Hides weapon_N_1 for the given class, and also weapon_2_2 for class 2. This must run after
    /// RestAllPos, which switches every weapon back on.
    /// </summary>
    private void HidCarrWeapon(int carr)
    {
        var fieldwep = FindGameBind().GetType().GetField("weapon_" + carr + "_1");
        GameObject wep1 = fieldwep.GetValue(FindGameBind()) as GameObject;
        wep1.SetActive(false);
        if (carr == 2)
        {
            var field2ep = FindGameBind().GetType().GetField("weapon_" + carr + "_2");
            GameObject wep2 = field2ep.GetValue(FindGameBind()) as GameObject;
            wep2.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the camera's x and y and tweens only z with iTween over 0.1 seconds.
    /// </summary>
    private void ChangeCamPositionZ(float targetZ)
    {
        var camera = FindGameBind().MainCamera;
        Vector3 cameraTmpPos = camera.transform.position;
        cameraTmpPos.z = targetZ;
        iTween.MoveTo(camera, cameraTmpPos, 0.1f);
    }

    /// <summary>
    /// The rotation component on the model that is currently shown; PlayCharacterAni replaces it on
    /// each switch.
    /// </summary>
    private UIDragRotation _dragRotate;


    /// <summary>
    /// Drag deltas are dropped until OnJshowComplate2 has set playdone.
    /// </summary>
    void OnDragObject(GameObject go, Vector2 deltaPos)
    {
        if (_dragRotate != null && playdone)
        {
            _dragRotate.OnDragObject(deltaPos);
        }
    }

    /// <summary>
    /// Returns all cached audio and stops and destroys a scene object named "Sound"; if such an
    /// object exists it must carry an AudioSource.
    /// </summary>
    private void StopSound()
    {
        GameManager.objectCacheMgr.DispawnAllAudio();
        GameObject sou = GameObject.Find("Sound");
        if (sou != null)
        {
            sou.GetComponent<AudioSource>().Stop();
            Destroy(sou);
        }
    }



    /// <summary>
    /// Records the show start time, then for classes 1 to 4 and suffixes 1 and 2 (eight models)
    /// copies each charPos position and rotation onto its model, skipping pairs where either is
    /// null. It also switches every class weapon on, plus weapon_2_2, so that HidCarrWeapon can
    /// hide the current one.
    /// </summary>
    private void RestAllPos()
    {
        charShowTime = Time.time;
        //已经生成的人物位置矫正

        for (int i = 1; i < 5; i++)
        {
            for (int j = 1; j < 3; j++)
            {

                var fieldcg = FindGameBind().GetType().GetField("char_" + i + "_" + j);
                var fieldch = FindGameBind().GetType().GetField("charPos_" + i + "_" + j);
                GameObject gochar = fieldcg.GetValue(FindGameBind()) as GameObject;
                Transform tfchar = fieldch.GetValue(FindGameBind()) as Transform;
                if (gochar != null && tfchar != null)
                {
                    gochar.transform.position = tfchar.position;
                    gochar.transform.rotation = new Quaternion(tfchar.rotation.x, tfchar.rotation.y, tfchar.rotation.z, tfchar.rotation.w);

                }
            }

            var fieldwep = FindGameBind().GetType().GetField("weapon_" + i + "_1");
            GameObject wep1 = fieldwep.GetValue(FindGameBind()) as GameObject;
            wep1.SetActive(true);
            if (i == 2)
            {
                var field2ep = FindGameBind().GetType().GetField("weapon_" + i + "_2");
                GameObject wep2 = field2ep.GetValue(FindGameBind()) as GameObject;
                wep2.SetActive(true);
            }

        }
    }

    /// <summary>
    /// The argument is the class_sex suffix, e.g. "2_1" finds char_2_1, which is given the "Yshow"
    /// trigger if present.
    /// </summary>
    private void onSelectcomplete(string par)
    {
        var f = FindGameBind().GetType().GetField("char_" + par);
        GameObject go = f.GetValue(FindGameBind()) as GameObject;
        if (go != null)
        {
            go.GetComponent<Animator>().SetTrigger("Yshow");
        }
    }
    /// <summary>
    /// Nothing is moved unless cameraPos_0_0 and the main camera both resolve. The model is
    /// deactivated, placed at charPos_0_0 and then handed to onPlaycomplete to be shown again.
    /// </summary>
    public void onMovecomplete(GameObject go)
    {
        var field2 = FindGameBind().GetType().GetField("cameraPos_0_0");
        Transform camTranform = field2.GetValue(FindGameBind()) as Transform;

        var field = FindGameBind().GetType().GetField("charPos_0_0");
        Transform posTranform = field.GetValue(FindGameBind()) as Transform;

        var main_camera = FindGameBind().MainCamera;

        if (camTranform != null && main_camera != null)
        {
            go.SetActive(false);
            go.transform.position = posTranform.position;
            onPlaycomplete(go);
        }

    }

    /// <summary>
    /// Brings back the panel that matches currPage; onPlaycomplete calls it as soon as the show
    /// animation is triggered.
    /// </summary>
    public void OnJshowComplate()
    {
        if (currPage == 0)
        {
            mCharBuilderPanel.SetActive(true);
        }
        else
        {
            mCharChoosePanel.SetActive(true);
        }
    }

    public void OnJshowComplate2()
    {
        playdone = true;
    }


	/// <summary>
	/// Runs only when at least showAnimationTime seconds have passed since RestAllPos and the given
	/// transform's local Y is exactly 0. With charShowTime 10.0 a call at 11.5 is ignored, and one
	/// at 12.0 returns the camera to camIdlePosition.
	/// </summary>
	public void OnJshowComplate3( Transform tran )
	{
        if (Time.time - charShowTime >= showAnimationTime)
        {
            if (tran.localPosition.y == 0)
            {
                ChangeCamPositionZ(camIdlePosition);
            }
        }
	}

    /// <summary>
    /// The model's object name is used as the suffix for both the sound and the showeffect_ field,
    /// so it must follow the class_sex form, e.g. "3_2". Resetting localEulerAngles undoes any drag
    /// rotation, and playdone stays false until OnJshowComplate2.
    /// </summary>
    private void onPlaycomplete(GameObject go)
    {
        StopSound();
        GameManager.audioManager.PlayPeristSoundWithName("charcreat", "cj_cj_" + go.name, false, false);
        OnJshowComplate();
        go.SetActive(true);
        go.GetComponent<Animator>().SetTrigger("Jshow");
        playdone = false;
        go.transform.localEulerAngles = Vector3.zero;
        PlayParticle(go.name);
    }

    /// <summary>
    /// Searches the scene by name on every call and returns null when no "GameObjectBinds" object
    /// exists; callers use the null result to tell whether land0 is loaded.
    /// </summary>
    private CharBuildSceneBinds FindGameBind()
    {
        if (GameObject.Find("GameObjectBinds") != null)
        {
            return GameObject.Find("GameObjectBinds").GetComponent<CharBuildSceneBinds>();
        }
        return null;
    }


    /// <summary>
    /// Deactivates all eight showeffect_i_j objects; it does nothing when the binds object is
    /// missing.
    /// </summary>
    private void CloseAllParticle()
    {
        if (FindGameBind() != null)
        {
            for (int i = 1; i < 5; i++)
            {
                for (int j = 1; j < 3; j++)
                {

                    var fieldcg = FindGameBind().GetType().GetField("showeffect_" + i + "_" + j);

                    GameObject gooeff = fieldcg.GetValue(FindGameBind()) as GameObject;
                    if (gooeff != null)
                    {
                        gooeff.SetActive(false);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Called by the fps check; the argument is only logged. Particles stay off from this point on.
    /// </summary>
    private void SetParticleUnshow(int arg)
    {
        LoggerHelper.Info(" average fps is too lower auto close particle" + arg);
        canPlayParticle = false;
        CloseAllParticle();
    }


    /// <summary>
    /// The argument is the class_sex suffix taken from the model's name; nothing happens once
    /// particles have been disabled.
    /// </summary>
    private void PlayParticle(string str)
    {
        if (!canPlayParticle)
        {
            return;
        }

        var fieldcg = FindGameBind().GetType().GetField("showeffect_" + str);

        GameObject gooeff = fieldcg.GetValue(FindGameBind()) as GameObject;
        if (gooeff != null)
        {
            gooeff.SetActive(true);
        }
    }

    #region toggle事件

    /// <summary>
    /// Only the toggle being switched on counts: btn_good sets camp 2, btn_evil camp 1, and any
    /// other name camp 3.
    /// </summary>
    public void OnToggleCamp()
    {
        if (UIToggle.current.value)
        {
            if (UIToggle.current.name == "btn_good")
            {
                camp = 2;
            }
            else if (UIToggle.current.name == "btn_evil")
            {
                camp = 1;
            }
            else
            {
                camp = 3;
            }
        }
    }

    public void OnClickCloseCamp()
    {
        mChoseCampDialog.SetActive(false);
    }

    public void OnClickSure()
    {
    }

    /// <summary>
    /// Random.Range(0, 1) with ints returns 0, so this branch selects btn_good and clears the other
    /// camp toggles.
    /// </summary>
    public void OnClickRandomCamp()
    {
        int tmpCamp = UnityEngine.Random.Range(0, 1);
        if (tmpCamp == 0)
        {
            UIToggle[] campToggles = campToggleParent.GetComponentsInChildren<UIToggle>();
            foreach (var toggle in campToggles)
            {
                if (toggle.transform.name == "btn_good")
                {
                    toggle.value = true;
                }
                else
                {
                    toggle.value = false;
                }
            }
        }
    }


    #endregion

    #endregion

    #region button 事件

    /// <summary>
    /// Checks run in this order: empty name, more than six characters, a name that ShieldString
    /// alters or that contains spaces, no class, then the GetNum pattern. The first failure shows a
    /// tip and returns. Offline, it stores itself in EnterDo and reconnects; online, it sends the
    /// request and shows createBox.
    /// </summary>
    public void OnClickCreat()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        if (playerName.value.IsNullOrEmpty())
        {
            SetTips("캐릭터명을 입력하시오");
            return;
        }
        if (playerName.value.Length > 6)
        {
            SetTips("6자이내의 캐릭터명을 입력하시오");
            return;
        }


        string namestr = playerName.value;
        // Spaces are detected by comparing lengths: "ab c" is 3 characters without spaces against
        // 4 in total, so it is rejected.
        if (SystemManager.database.ShieldString(playerName.value) != playerName.value || namestr.Replace(" ", string.Empty).Length != playerName.value.Length)
        {
            SetTips("해당 캐릭터명을 사용할 수 없습니다.");
            return;
        }

        if (carr == 0)
        {
            SetTips("직업을 선택하세요");
            return;
        }

        if (GetNum(namestr) == false)
        {
            SetTips("사용할 수 없는 캐릭터명입니다");
            return;

        }

        if (!NetworkManager.ClientHandle.IsConnected)
        {
            NetworkManager.ClientHandle.needReConnect = true;
            NetworkManager.ClientHandle.reChose = true;
            NetworkManager.ClientHandle.EnterDo = OnClickCreat;
            StartCoroutine(SystemManager.instance.DoEnter(SystemManager.serverList[SystemManager.sid]));
            return;
        }
        else
        { 
            if (!playerName.value.IsNullOrEmpty() && carr > 0)
            {
                Debug.Log("name:" + playerName.value + " carr:" + carr + " sex:" + sex + " camp:" + camp);
                var msg = new c2s_creat_char();
                msg.name = playerName.value;
                msg.carr = carr;
                msg.sex = sex;
                msg.camp = 0;
                createBox.gameObject.SetActive(true);
                NetworkManager.ClientHandle.Send(msg);
                PlatformSdkManager.Instance.SDKEventPoint("Game_CharBuild_Creat");
            }

        }
    }

    /// <summary>
    /// Regex.IsMatch is unanchored, so this returns true as soon as any run of Latin letters,
    /// digits, Hangul Jamo or syllables, or the other listed ranges or whitespace appears anywhere
    /// in the string.
    /// </summary>
    public static bool GetNum(string str)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(str,
    @"([a-zA-Z]+|[0-9]+|[\u1100-\u11ff\uac00-\ud7af\u3130–\u318F\u3200–\u32FF\uA960–\uA97F\uD7B0–\uD7FF\uFF00–\uFFEF\s]+)");
    }
    /// <summary>
    /// From the creation page with existing characters it goes back to selection and reselects the
    /// first row the same way ShowCharList does. Otherwise it leaves for the login scene.
    /// </summary>
    public void OnClickBack()
    {
        if (mCharBuilderPanel.activeSelf && SystemManager.instance.mCharList.Count > 0)
        {
            NGUITools.SetActive(mCharChoosePanel, true);
            NGUITools.SetActive(mCharBuilderPanel, false);
            currPage = 1;
            if (mChar_c_1.GetComponent<UIToggle>().value == true)
            {
                UIToggle.current = mChar_c_1.GetComponent<UIToggle>();
                OnClickChar();
                UIToggle.current = null;
            }
            else
            {
                mChar_c_1.GetComponent<UIToggle>().Set(true);
            }
        }
        else
        {
            StartCoroutine(DoBack());
        }
    }

    /// <summary>
    /// Shows a tip and waits a second, then disconnects and clears the shared list. It destroys the
    /// loading objects and ManagerControl, runs a garbage collection and finally loads loginlevel.
    /// </summary>
    IEnumerator DoBack()
    {
        SetTips("LOADING");
        yield return new WaitForSeconds(1);
        NetworkManager.ClientHandle.Disconnect();
        SystemManager.instance.mCharList.Clear();

        Destroy(SystemManager.Loading);
        GameObject go1 = SystemManager.instance._loading.gameObject;
        DestroyImmediate(go1);
        DestroyImmediate(GameObject.Find("ManagerControl"));
        UtilityTools.GarbageCollect(7);
        yield return SceneManager.LoadSceneAsync(loginlevel);
    }

    /// <summary>
    /// Switches to the creation page with a random class; the name field is emptied both by
    /// SetSexByCarr and by the line below.
    /// </summary>
    public void OnClickCreatChar()
    {
        NGUITools.SetActive(mCharChoosePanel, false);
        NGUITools.SetActive(mCharBuilderPanel, true);
        currPage = 0;
        DoRandomCarr();
        playerName.value = string.Empty;
    }

    /// <summary>
    /// Acts only on the toggle being switched on. The name "char_c_2" gives index 2, the third
    /// sorted entry; its cid, camp and name are stored and its class and sex are animated.
    /// </summary>
    public void OnClickChar()
    {
        if (UIToggle.current.value)
        {
            SystemManager.instance.selectIndex = UIToggle.current.name.Replace("char_c_", string.Empty).ToUint();
            SystemManager.instance.cid = (uint)SystemManager.instance.mCharList[(int)SystemManager.instance.selectIndex].cid;
            SystemManager.instance.selChaCamp = SystemManager.instance.mCharList[(int)SystemManager.instance.selectIndex].camp;
            mCharName.text = SystemManager.instance.mCharList[(int)SystemManager.instance.selectIndex].name;

            StartCoroutine(PlayCharacterAni(SystemManager.instance.mCharList[(int)SystemManager.instance.selectIndex].carr, SystemManager.instance.mCharList[(int)SystemManager.instance.selectIndex].sex));
            PlatformSdkManager.Instance.SDKEventPoint("Game_CharBuild_OnClick_Char");
        }
    }


    /// <summary>
    /// Loads atlas groups 1 to 8 of 8 one after another, setting loading step n of 30 before each
    /// group.
    /// </summary>
    private IEnumerator LoadAtlasAndEnter()
    {
        SystemManager.Loading.UpadteStep(1, 30);
        yield return (StartCoroutine(AtalsLoader.instence.LoadAtlas(1, 8)));
        SystemManager.Loading.UpadteStep(2, 30);
        yield return (StartCoroutine(AtalsLoader.instence.LoadAtlas(2, 8)));
        SystemManager.Loading.UpadteStep(3, 30);
        yield return (StartCoroutine(AtalsLoader.instence.LoadAtlas(3, 8)));
        SystemManager.Loading.UpadteStep(4, 30);
        yield return (StartCoroutine(AtalsLoader.instence.LoadAtlas(4, 8)));
        SystemManager.Loading.UpadteStep(5, 30);
        yield return (StartCoroutine(AtalsLoader.instence.LoadAtlas(5, 8)));
        SystemManager.Loading.UpadteStep(6, 30);
        yield return (StartCoroutine(AtalsLoader.instence.LoadAtlas(6, 8)));
        SystemManager.Loading.UpadteStep(7, 30);
        yield return (StartCoroutine(AtalsLoader.instence.LoadAtlas(7, 8)));
        SystemManager.Loading.UpadteStep(8, 30);
        yield return (StartCoroutine(AtalsLoader.instence.LoadAtlas(8, 8)));
    }

    #endregion



    /// <summary>
    /// The enter button (reLogin false), or ClientHandler once the login after a reconnect is
    /// sent (reLogin true). Offline, it reconnects first and is called again from there; then
    /// Update enters the game, or replays EnterDo, as soon as the config is loaded.
    /// </summary>
    public void OnClickEnter(bool reLogin)
    {
        // A reLogin call skips the connection check, because the caller has just logged in after
        // reconnecting.
        if (!reLogin && !NetworkManager.ClientHandle.IsConnected)
        {
            NetworkManager.ClientHandle.needReConnect = true;
            NetworkManager.ClientHandle.reChose = true;
            StartCoroutine(SystemManager.instance.DoEnter(SystemManager.serverList[SystemManager.sid]));
            return;
        }
        DoCheckConfig = true;
    }

    /// <summary>
    /// Set by OnClickEnter and cleared by Update once the loaded config has been acted on.
    /// </summary>
    public bool DoCheckConfig = false;
    void Update()
    {
        // While config loading is unfinished the flag stays set, so the check repeats every frame.
        if (DoCheckConfig && LoadConfigManager.Instance.isLoadComplate())
        {
            LoadConfigManager.Instance.StartDownLoadBackAseet();
            // A stored EnterDo (a create or delete that was waiting for a reconnect) runs instead
            // of entering the game and is then cleared.
            if (NetworkManager.ClientHandle.EnterDo != null)
            {
                DoCheckConfig = false;
                NetworkManager.ClientHandle.EnterDo();
                NetworkManager.ClientHandle.EnterDo = null;
                return;
            }
            else
            {
                StartCoroutine(_DoEnterGame());
                DoCheckConfig = false;
            }
        }

        // Counts the tip down by frame time and hides it on the frame the count reaches zero or
        // below.
        if (tipsTime > 0)
        {
            tipsTime -= Time.deltaTime;
            if (tipsTime <= 0)
            {
                tipsPanel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The order is atlases first, then the character scene teardown, then one more frame, then the
    /// main map load.
    /// </summary>
    IEnumerator _DoEnterGame()
    {
        yield return StartCoroutine(LoadAtlasAndEnter());
        yield return DestroyChacterBuildScene();
        yield return null;
        yield return SceneManager.LoadSceneAsync(maplevel);
    }

    /// <summary>
    /// Needs the binds object to still be present for its camera. It removes land0 and EFF_all,
    /// then unloads the atlas that LoadCharBuildAtlas loaded under the same lowercased name.
    /// </summary>
    IEnumerator DestroyChacterBuildScene()
    {
        var main_camera = FindGameBind().MainCamera;
        if (main_camera != null)
        {
            main_camera.SetActive(false);
        }
        GameObject land = GameObject.Find("land0");
        GameObject eff = GameObject.Find("EFF_all");
        if (land != null)
        {
            GameObject.Destroy(land);
        }
        if (eff != null)
        {
            GameObject.Destroy(eff);
        }
        LuaHelper.UnloadObject("charbuilder_atlas");
        yield return null;
        LoggerHelper.Info("DestroyChacterBuildScene end " + Time.realtimeSinceStartup);
    }
}
