/*
 * Singleton loading screen that survives scene changes, shows a random background and tip, and
 * animates a progress bar toward a target step. Callers set the target with UpadteStep, and
 * FixedUpdate creeps nowStep up to it. Once the target reaches _Max, it fills the bar, runs the
 * one-shot loading action, fades the panel out, deactivates it and runs the one-shot hide action.
 * Deactivation fires OnDisable, which unloads the background and runs LoadOverAct once.
 */
using UnityEngine;
using Mogo.Util;
using Mogo.Game;
using System;

public class Loading : MonoBehaviour
{
    public UILabel ProcessText;
    protected float _step;
    public float nowStep;
    public float _Max = 1;
    public UITexture LoadTexture;
    public UISlider _Slider;
    public UILabel loadingTips;
    public static Loading Instance;
    public Action LoadOverAct;

    private float pastTime;

    private int loadingCount = 10;


    void Awake()
    {

        if (Instance != null)
        {
            // Because hideshow is true, this call only re-enables the control manager; the old
            // instance's step values are not copied over.
            UpadteStep(Loading.Instance.nowStep, Loading.Instance._Max, true);
            Destroy(Loading.Instance.gameObject);
        }
        DontDestroyOnLoad(gameObject);
        Instance = this;
        // Range with int bounds excludes the upper one, so names run from loading0 to loading9.
        string texturename = "loading" + UnityEngine.Random.Range(0, loadingCount);
        LoadTexture.mainTexture = Resources.Load(texturename) as Texture2D;
        UIRoot _root = FindObjectOfType<UIRoot>();
        if (_root != null)
        {
            // Converts screen pixels into UIRoot units so the texture covers the screen:
            // activeHeight 720 on a 1920x1080 screen gives scale 0.667 and a 1280x720 texture.
            float scale = (float)_root.activeHeight / (float)Screen.height;
            LoadTexture.height = Mathf.CeilToInt(Screen.height * scale);
            LoadTexture.width = Mathf.CeilToInt(Screen.width * scale);
        }
    }

    void OnEnable()
    {
        string texturename = "loading" + UnityEngine.Random.Range(0, loadingCount);
        LoadTexture.mainTexture = Resources.Load(texturename) as Texture2D;
    }

    void OnDisable()
    {
        if (LoadTexture.mainTexture != null)
        {
            // Releases the background loaded in Awake or OnEnable; a new one is loaded each time
            // the screen is shown again.
            Resources.UnloadAsset(LoadTexture.mainTexture);
        }
        if (GUIManager.Instance != null && GUIManager.MainGUIPanel != null)
        {
            GUIManager.MainGUIPanel.showPower.ClosePowerEff();
            LuaBindingManager.CallLuaFunction("Pad_MainUI.TutorialSetHeadIcon",false);
        }
        if (LoadOverAct != null)
        {
            // Cleared after running, so each assignment fires once.
            LoadOverAct();
            LoadOverAct = null;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void UpadteStep(float step, float max,bool hideshow = false)
    {
        if (GUIManager.Instance != null && GUIManager.Instance.controlmanager != null && !GUIManager.Instance.controlmanager.isActiveAndEnabled)
        { 
            GUIManager.Instance.controlmanager.gameObject.SetActive(true);
        }
        // With hideshow false, stores the target that FixedUpdate animates toward and, if the
        // screen is hidden, shows it with a fresh tip.
        if (!hideshow)
        {
            if (!isActiveAndEnabled)
            {
                NGUITools.SetActive(gameObject, true);
                loadingTips.text = GetRandomTips();
            }
            _step = step;
            _Max = max;
        }
    }

    public void UpadteStep(float step, float max, string tips)
    { 
        loadingTips.text = tips;
        // Sets the bar directly, with no animation and without touching _step or nowStep; the
        // screen hides once step reaches max.
        _Slider.value = step / max;
        ProcessText.text = _Slider.value.ToString("0%");

        NGUITools.SetActive(this.gameObject,step >= max ? false : true);
    }

    private string GetRandomTips()
    {
        int randomIndex = 0;
        // Players at level 60 or below draw from the first half of the tips and others from the
        // second half; with 7 tips that is indexes 0 to 2 versus 3 to 6.
        if (PlayerManager.characterInfo.level <= 60)
        {
            randomIndex = UnityEngine.Random.Range(0, SystemManager.database.LoadingTips.Length / 2);
        }
        else
        {
            randomIndex = UnityEngine.Random.Range(SystemManager.database.LoadingTips.Length / 2, SystemManager.database.LoadingTips.Length);
        }
        return SystemManager.database.LoadingTips[randomIndex].str;
    }
    private Action loadingoverEvent;
    public void SetLoadingAction(Action action)
    {
        // Handlers accumulate until TriggerLoadingAction runs them all once and clears them.
        loadingoverEvent += action;
    }

    public void TriggerLoadingAction()
    {
        if (loadingoverEvent != null)
        {
            loadingoverEvent();
            loadingoverEvent = null;
        }
    }

    private Action loadingHideEvent;
    public void SetLoadingHideAction(Action action)
    {
        loadingHideEvent += action;
    }

    public void TriggerLoadingHideAction()
    {
        if (loadingHideEvent != null)
        {
            loadingHideEvent();
            loadingHideEvent = null;
        }
    }

    void FixedUpdate()
    {
        if (isActiveAndEnabled)
        {
            // Advances 0.02 per fixed step while progress is at or below the target.
            if (nowStep <= _step)
            {
                pastTime += Time.deltaTime;

                nowStep += 0.02f;
                _Slider.value = nowStep / _Max;
                ProcessText.text = (nowStep / _Max).ToString("0%");
            }

            // When the target has reached the maximum, both branches can run in one tick, so
            // progress jumps by 0.42 until it passes the target. Example: with _step 1, nowStep
            // 0.94 becomes 1.36, and the next tick shows 100%.
            if (_step >= _Max)
            {
                if (nowStep < _step)
                {
                    nowStep += 0.4f;
                    _Slider.value = nowStep / _Max;
                    ProcessText.text = (nowStep / _Max).ToString("0%");
                }
                else
                {
                    _Slider.value = 1f;
                    ProcessText.text = "100%";
                    // Runs handlers only on the first completed tick, since the trigger clears
                    // them.
                    TriggerLoadingAction();

                    UIPanel myUIPanel = this.GetComponent<UIPanel>();

                    if (myUIPanel.alpha > 0.0f)
                    {
                        // Fading 0.05 per fixed step takes 20 steps from full alpha.
                        myUIPanel.alpha -= 0.05f;
                    }

                    if (myUIPanel.alpha <= 0.0f)
                    {
                        // Resets progress and alpha so the next showing starts from zero;
                        // deactivating also runs OnDisable.
                        nowStep = 0;
                        _step = 0;
                        myUIPanel.alpha = 1;
                        ProcessText.text = "0%";
                        _Slider.value = 0;
                        NGUITools.SetActive(this.gameObject, false);
                        TriggerLoadingHideAction();
                    }
                }
            }
        }
    }
}
