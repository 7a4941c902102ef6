/*
 * Lets the player pick one of two sides within a 30 second countdown. ShowPad(true) starts the
 * timer, and Update counts it down on the label. When the timer runs out, Update forces a random
 * side and submits it through OnSure. OnClickChoseCamp records the chosen side in camp from the
 * clicked button's name, and the random button submits at once. OnSure sends the choice; if none
 * was made, it shows an alert for five seconds, which Update hides later.
 */
using UnityEngine;
using Cross;

public class Pad_ChoseCamp : PadBase
{
    private float timeLeft;
    private uint camp;
    public UILabel labelTime;
    public GameObject camp1;
    public GameObject camp2;
    public GameObject alert;
    public GameObject goodBtn;
    public GameObject evilBtn;
    public GameObject goodSelect;
    public GameObject evilSelect;
    public GameObject goodtx;
    public GameObject eviltx;
    public GameObject statue1;
    public GameObject statue2;
    public UISpriteAnimation statue1_ani;
    public UISpriteAnimation statue2_ani;
    private float alertTime;
    /// <summary>
    /// Only the selection visuals are hidden here; camp is not cleared, so a choice made earlier
    /// still counts when OnSure runs.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        camp1.SetActive(false);
        goodBtn.SetActive(false);
        goodSelect.SetActive(false);
        camp2.SetActive(false);
        evilBtn.SetActive(false);
        evilSelect.SetActive(false);
        goodtx.SetActive(false);
        eviltx.SetActive(false);
    }

    private void fly()
    {
        statue1_ani.gameObject.SetActive(true);
        statue2_ani.gameObject.SetActive(true);
        statue1_ani.Play();
        statue2_ani.Play();
    }

    private void Playlight()
    {
        statue1.SetActive(true);
        statue2.SetActive(true);
    }

    protected override void OnDisable()
    {
        LuaBindingManager.CallLuaFunction("Pad_MainUI.CheckLevelOrMission");
        base.OnDisable();
        statue1_ani.gameObject.SetActive(false);
        statue2_ani.gameObject.SetActive(false);
    }

    public void OnSure()
    {
        // A camp of 0 means nothing has been selected yet.
        if (camp != 0)
        {
            uint randomFlag = 0;
            if (camp == (uint)CAMP_SIDE.CAMP_RANDOM)
            {
                // Random.Range with ints excludes the upper bound, so the +1 makes CAMP_EVIL
                // reachable. randomFlag 1 tells SetSelfCamp that the side was picked at random.
                camp = (uint)Random.Range((int)CAMP_SIDE.CAMP_GOOD, (int)CAMP_SIDE.CAMP_EVIL + 1);
                randomFlag = 1;
            }
            GameDataManager.playerFunData.SetSelfCamp(camp, randomFlag);
            GUIManager.effectManager.ShowCampEffect((int)camp);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
        else
        {
            alertTime = 5f;
            alert.SetActive(true);
        }
    }

    public void OnExit()
    {
        camp1.SetActive(false);
        goodSelect.SetActive(false);
        evilSelect.SetActive(false);
        goodtx.SetActive(false);
        eviltx.SetActive(false);
        goodBtn.SetActive(false);
        evilBtn.SetActive(false);
    }

    public void OnClickChoseCamp()
    {
        // Both side buttons and camp1 are shown, but only the chosen side's highlight and text are
        // turned on.
        if (UIButton.current.name == "good")
        {
            goodtx.SetActive(true);
            eviltx.SetActive(false);
            evilBtn.SetActive(true);
            evilSelect.SetActive(false);
            camp1.SetActive(true);         
            goodBtn.SetActive(true);
            goodSelect.SetActive(true);
            camp = (uint)CAMP_SIDE.CAMP_GOOD;
        }
        else if (UIButton.current.name == "evil")
        {
            goodtx.SetActive(false);
            eviltx.SetActive(true);
            camp1.SetActive(true);
            goodBtn.SetActive(true);
            goodSelect.SetActive(false);
            evilBtn.SetActive(true);
            evilSelect.SetActive(true);
            camp = (uint)CAMP_SIDE.CAMP_EVIL;
        }

        // This is a separate if, so a random click skips the two branches above and submits
        // immediately.
        if (UIButton.current.name == "btn_random")
        {
            GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_1");
            camp1.SetActive(false);
            goodBtn.SetActive(false);
            goodSelect.SetActive(false);
            evilBtn.SetActive(false);
            evilSelect.SetActive(false);
            camp = (uint)CAMP_SIDE.CAMP_RANDOM;
            OnSure();
        }
        // The click sound plays for every button, whatever its name.
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public override void ShowPad(bool isShow)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            StartTime();
        }    
    }

    private void StartTime()
    {
        timeLeft = 30f;
    }

    private void Update()
    {
        if (timeLeft > 0f)
        {
            timeLeft -= Time.deltaTime;
            // The cast truncates, so 12.7 seconds left shows as 12.
            labelTime.text = ((int)timeLeft).ToString() + "초";
            // On expiry, camp is overwritten with random even if the player had picked a side.
            // Zeroing timeLeft keeps this block from running again.
            if (timeLeft <= 0f)
            {
                timeLeft = 0f;
                camp = (uint)CAMP_SIDE.CAMP_RANDOM;
                OnSure();
            }   
        }
        if (alertTime > 0f)
        {
            alertTime -= Time.deltaTime;
            // The alert is hidden on the first frame where the 5 seconds drop below zero.
            if (alertTime < 0f)
            {
                alertTime = 0f;
                alert.SetActive(false);
            }
        }
    }
}
