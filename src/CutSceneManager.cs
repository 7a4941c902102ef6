/*
 * Decides on map entry whether a scripted cutscene plays, loads its prefab from asset bundles in a
 * coroutine, and restores the game UI and player when a cutscene map is left.
 * CheckCutsceneCondition hides parts of the main UI and calls EnterCutscene for map ids 66, 67 and
 * 795; the loaded cutscene's trigger stays disabled until startcutscene is called. IsCheckDone
 * reports when the check has settled: at once when no cutscene applies or it was already seen,
 * otherwise after loading ends. CheckCutSceneEndOp undoes the UI changes once per loaded cutscene,
 * guarded by cutsceneEnded.
 */
using UnityEngine;
using System.Collections;
using CinemaDirector;
using System.Collections.Generic;
using AssetBundles;

public class CutSceneManager : MonoBehaviour
{

    /// <summary>
    /// Instantiated cutscene root; while it exists, CutscenePlaying reports true, even before its
    /// trigger is enabled.
    /// </summary>
    GameObject cutscenego;
    Cutscene cutscene;
    /// <summary>
    /// Set false by each load and true by the first CheckCutSceneEndOp after it, so end handling
    /// runs once per cutscene.
    /// </summary>
    bool cutsceneEnded = false;
    bool _isCheckCutSceneDone;
    public bool IsCheckDone
    {
        get
        {
            return _isCheckCutSceneDone;
        }

    }
    public List<int> hidesterlist = new List<int>();//需要变身的怪物
    #region 接口变量
    /// <summary>
    /// Trigger of the loaded cutscene, disabled on load so playback waits for startcutscene.
    /// </summary>
    CutsceneTrigger trigger = null;
    /// <summary>
    /// 检测是存在剧情
    /// </summary>
    /// <param name="mapid"></param>
    /// <returns></returns>
    public bool CheckCutsceneCondition(uint mapid)
    {
        // Cleared first so IsCheckDone stays false while a cutscene may be loading.
        _isCheckCutSceneDone = false;
        if (cutscenego != null)
        {
            Destroy(cutscenego);
        }
        switch (mapid)
        {
            case 66:
                // One-time cutscene: the key holds the character id with the SystemManager.sid
                // prefix, and a stored value equal to that id means it was already shown, so the
                // exit control is shown instead and false is returned.
                string mapid66_key = SystemManager.sid + "forceCutScene" + PlayerManager.characterInfo.cid;
                if (PlayerPrefs.HasKey(mapid66_key) && PlayerPrefs.GetInt(mapid66_key) == (int)PlayerManager.characterInfo.cid)
                {
                    _isCheckCutSceneDone = true;
                    GUIManager.CutscenePad.ShowExitForForce();
                    return false;
                }
                if (MapManager.Instance != null)
                {
                    MapManager.Instance.SkillMonsterTrigger = false;
                }
                GUIManager.CutscenePad.ResetCutScenePad();
                GUIManager.MainGUIPanel.ChangeAlpha(false);
                GUIManager.MainGUIPanel.HideMainUIPart(1, true);
                GUIManager.headsDisplay.gameObject.SetActive(false);
                EnterCutscene("cutsce004", delegate()
                {
                    // Runs after the prefab loads; the clock gets 600 seconds (10 × 60).
                    GUIManager.CutscenePad.StartClock(10 * 60.0f);
                });
                // Marked as seen as soon as loading starts, not when playback ends, so leaving
                // early still skips it next time.
                PlayerPrefs.SetInt(mapid66_key, (int)PlayerManager.characterInfo.cid);
                return true;
            // Map 67 has no seen-key, so this cutscene plays on every entry.
            case 67://技能引导
                if (MapManager.Instance != null)
                {
                    MapManager.Instance.SkillMonsterTrigger = false;
                }
                GUIManager.CutscenePad.ResetCutScenePad();
                GUIManager.MainGUIPanel.ChangeAlpha(false);
                GUIManager.MainGUIPanel.HideMainUIPart(1, true);
                GUIManager.headsDisplay.gameObject.SetActive(false);
                EnterCutscene("cutsce005", delegate()
                {
                    GUIManager.CutscenePad.StartClock(10 * 60.0f);
                });
                return true;
            case 795:
                // Same one-time scheme as map 66, but the key has no sid prefix, so it is shared
                // across sid values for the same character id.
                string bwl_key = "bwlCutScene" + PlayerManager.characterInfo.cid;
                if (PlayerPrefs.HasKey(bwl_key) && PlayerPrefs.GetInt(bwl_key) == (int)PlayerManager.characterInfo.cid)
                {
                    _isCheckCutSceneDone = true;
                    GUIManager.CutscenePad.ShowExitForForce();
                    return false;
                }
                if (MapManager.Instance != null)
                {
                    MapManager.Instance.SkillMonsterTrigger = false;
                }
                GUIManager.CutscenePad.ResetCutScenePad();
                GUIManager.MainGUIPanel.ChangeAlpha(false);
                GUIManager.MainGUIPanel.HideMainUIPart(1, true);
                GUIManager.headsDisplay.gameObject.SetActive(false);
                EnterCutscene("cutsce006", delegate()
                {
                    GUIManager.CutscenePad.StartClock(10 * 60.0f);
                });
                PlayerPrefs.SetInt(bwl_key, (int)PlayerManager.characterInfo.cid);
                return true;
        }
        // Any other map has no cutscene, so the check is finished at once.
        _isCheckCutSceneDone = true;
        return false;
    }
    /// <summary>
    /// 检测是否让怪物隐藏
    /// </summary>
    public bool CheckMonsterHide(int modelid)
    {
        // Both conditions must hold: listed models are hidden only on a cutscene map.
        // MapManager.Instance must be non-null here.
        if (MapManager.Instance.IsCurmapCutSceneMap())
            if (hidesterlist.Contains(modelid))
                return true;

        return false;
    }

    public void CheckCutSceneEndOp()
    {
        // Leaving map 795 restores its UI on every call, before the once-only guard below.
        if (SystemManager.instance.PreMapID == 795)
        {
            GUIManager.MainGUIPanel.HideMainUIPart(1, false);
            GUIManager.CutscenePad.ShowPad(false);
            GUIManager.CutscenePad.ResetCutScenePad();
        }
        if (cutsceneEnded)
        {
            return;
        }
        _isCheckCutSceneDone = false;
        cutsceneEnded = true;


        if (cutscenego != null)
        {
            Destroy(cutscenego);

        }
        // Full restore only when the previous map was a cutscene map: UI parts, skill buttons for
        // maps 788 and 62 (788 also clears the player's states), the flash effect, the player
        // object and slow-play state.
        if (SystemManager.instance.isPremapCutSceneMap())
        {
            SystemManager.instance.isFirstInCity = true;
            if (GUIManager.CutscenePad != null)
            {
                GUIManager.CutscenePad.ShowPad(false);
                if (SystemManager.instance.PreMapID == 788)
                {
                    GUIManager.CutscenePad.ResetSkillBtn();
                    if (PlayController.Instance != null)
                        PlayController.Instance.RemoveAllState(false);
                }
                else if (SystemManager.instance.PreMapID == 62)
                    GUIManager.CutscenePad.ResetSkillBtn();

                GUIManager.MainGUIPanel.HideMainUIPart(1, false);
            }

            CameraController.Instance.CloseFlashEffect();

            if (!PlayController.Instance.MainObject.activeSelf)
                PlayController.Instance.MainObject.SetActive(true);

            GUIManager.MainGUIPanel.ChangeAlpha(true);
            SlowPlay.instance.clear();
            GUIManager.CutscenePad.ResetCutScenePad();
        }
    }
    #endregion

    #region 剧情脚本执行
    public void EnterCutscene(string cutscene, System.Action startactionj)
    {
        // Returns at once; loading continues in the coroutine and IsCheckDone turns true when it
        // ends.
        StartCoroutine(_loadCutscene(cutscene, startactionj));
    }
    private IEnumerator _loadCutscene(string cutsceneName, System.Action startaction)
    {
        if (string.IsNullOrEmpty(cutsceneName))
        {
            Debug.Log(cutsceneName + " obj is empty");
            yield break;
        }
        // The load is polled once per frame until IsDone.
        ABLoadInfo ab = GameManager.assetBundleNew.CreatCutscene(cutsceneName, false, false, true);
        while (ab.IsDone == false)
        {
            yield return null;
        }
        // A failed load still marks the check done so callers waiting on IsCheckDone are not
        // stuck; startaction is not invoked then.
        if (ab.objInst == null)
        {
            _isCheckCutSceneDone = true;
            yield break;
        }
        // Replaces any earlier cutscene instance.
        if (cutscenego != null)
        {
            Destroy(cutscenego);
            cutscenego = null;
        }
        cutscenego = ab.objInst as GameObject;
        cutscene = cutscenego.GetComponentInChildren<Cutscene>();
        if (cutscene != null)
        {
            cutscene.CutsceneFinished += OnCutsceneOver;
        }
        else
        {
            Debug.LogError("cutscen is null");
        }
        // Re-arms CheckCutSceneEndOp for this cutscene.
        cutsceneEnded = false;

        _isCheckCutSceneDone = true;

        trigger = cutscenego.GetComponentInChildren<CutsceneTrigger>();
        if (trigger != null)
        {
            trigger.enabled = false;
        }
        // The callback runs after the trigger is disabled, so what it starts, such as the clock,
        // begins before playback does.
        startaction.Invoke();
    }
    /// <summary>
    /// 开启上面剧情播放的trigger可以开始播放
    /// </summary>
    public void startcutscene()
    {
        if (trigger != null)
        {
            trigger.enabled = true;
        }
    }
    /// <summary>
    /// Subscribed to CutsceneFinished on each load; the end of playback takes no action here.
    /// </summary>
    public void OnCutsceneOver(object sender, CutsceneEventArgs e)
    {
    }
    public void JumpCutscene()
    {
        if (cutscene != null)
        {
            // Stops playback but keeps cutscenego, so CutscenePlaying stays true until that object
            // is destroyed.
            cutscene.Stop();
        }
    }
    public bool CutscenePlaying()
    {
        // Unity's null check treats a destroyed object as null, so this turns false once
        // cutscenego is destroyed.
        return cutscenego != null;
    }
    #endregion

}
