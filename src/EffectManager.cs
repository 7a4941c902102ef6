/*
 * Plays timed UI effects on a pad: result banners with star bursts, a level-up banner, a camp
 * change animation and a new-skill animation. Each public Show method makes the pad visible
 * through ShowPad if needed, starts tweens and schedules its later steps with Invoke on private
 * methods. Only the level-up banner is ended from Update, using a Time.time stamp. A transfer
 * result can chain into the new-skill effect and open the skill panel.
 */
using UnityEngine;

public class EffectManager : PadBase {
	public string currName = string.Empty;
	public GameObject parent;
	public UISprite animationSprite;
	public UISprite animationSuccss;
	public GameObject animationSpriteTf;
	public TweenScale tsSprite;
	public TweenScale sucSprite;

	public UISpriteAnimation star1;
	public UISpriteAnimation star2;

	public UISprite LevelUp;
	public TweenScale tsLevelUp;
    public TweenPosition tpLevelUp;
    public UISpriteAnimation LevelUpStar1;
    public UISpriteAnimation LevelUpStar2;
	
	private bool isTransfer = false;
	public bool isSuccess = false;

    bool isLevelUp = false;
    float currentTime;

    public void ShowLevelUp()
    {
        if (!gameObject.activeSelf)
        {
            ShowPad(true);
        }
        LevelUp.cachedGameObject.SetActive(true);
        tsLevelUp.ResetToBeginning();
        tsLevelUp.PlayForward();
        tpLevelUp.ResetToBeginning();
        tpLevelUp.PlayForward();
        // Star bursts start at 0.4 s and 0.6 s and each is hidden 1.0 s later, at 1.4 s and 1.6 s,
        // well before Update hides the banner at 2.4 s.
        Invoke("LevelUpStar1Effect",0.4f);
        Invoke("LevelUpStar2Effect", 0.6f);
        currentTime = Time.time;
        isLevelUp = true;
    }

    void LevelUpStar1Effect()
    {
        LevelUpStar1.gameObject.SetActive(true);
        LevelUpStar1.ResetToBeginning();
        Invoke("LevelUpStarEffect1False", 1.0f);
    }

    void LevelUpStarEffect1False()
    {
        LevelUpStar1.gameObject.SetActive(false);
    }

    void LevelUpStar2Effect()
    {
        LevelUpStar2.gameObject.SetActive(true);
        LevelUpStar2.ResetToBeginning();
        Invoke("LevelUpStarEffect2False", 1.0f);
    }

    void Update()
    {
        // Because this check runs in Update, the banner is hidden only while this component is
        // active.
        if (isLevelUp && Time.time-currentTime>2.4f) {
            isLevelUp = false;
            LevelUpOver();
        }
    }
    
    void LevelUpStarEffect2False()
    {
        LevelUpStar2.gameObject.SetActive(false);
    }

    void LevelUpOver()
    {
        LevelUp.cachedGameObject.SetActive(false);
    }

    public void ShowEffect(string EffectName,bool isSucc,bool IsEquip=false)
	{
		isSuccess = isSucc;
		currName = EffectName;

		// The fixed effect name and every failure use the plain animationSprite; other successes
		// show animationSuccss inside the animationSpriteTf container.
		if (EffectName == "完成任务" || !isSuccess) {
			animationSprite.spriteName = EffectName;
			animationSprite.MakePixelPerfect ();
			animationSprite.gameObject.SetActive (true);
			animationSpriteTf.gameObject.SetActive (false);
		} else {
			animationSuccss.spriteName = EffectName;
			animationSprite.gameObject.SetActive (false);
			animationSpriteTf.gameObject.SetActive (true);
		}

		if(!gameObject.activeSelf)
		{
			ShowPad(true);
		}


		parent.SetActive (true);
		// CancelInvoke drops every pending Invoke on this component, including level-up and camp
		// steps, so a new banner cuts off earlier timelines instead of having old Close calls hide
		// it.
		CancelInvoke();
		// Position and alpha are reset because FailedAnim tweens the sprite to alpha 0 and y = 45;
		// without this a second banner would start invisible.
		animationSprite.transform.localPosition = new Vector3(0f, 80f, 0f);
		animationSprite.alpha = 1f;
		animationSpriteTf.transform.localPosition = new Vector3(0f, 80f, 0f);

		star1.gameObject.SetActive (false);
		star2.gameObject.SetActive (false);

		BeginAnimation1 ();

		// The flag is read by Star2Effect, which runs only on the success path, 0.6 s later.
		if (EffectName == "转职成功"&&!IsEquip) {
			isTransfer = true;
		}
	}

	private void BeginAnimation1()
	{
		if (currName == "完成任务" || !isSuccess) {
			tsSprite.ResetToBeginning();
			tsSprite.PlayForward();
		} else {
			sucSprite.ResetToBeginning();
			sucSprite.PlayForward();
		}

		// Success timeline: star1 on at 0.2 s, star2 on at 0.6 s, star1 off at 1.0 s, star2 off
		// and parent closed at 1.4 s. Failure fades out from 0.8 s and closes at about 1.25 s.
		if (isSuccess) {
			Invoke ("Star1Effect", 0.2f);
			Invoke ("Star2Effect", 0.6f);
			Invoke ("StarEffect1False", 1.0f);
			Invoke ("StarEffect2False", 1.4f);
		} else {
			Invoke ("FailedAnim",0.8f);
		}
	}

	private void Star1Effect()
	{
		star1.gameObject.SetActive (true);
		star1.ResetToBeginning ();
	}

	private void StarEffect1False()
	{
		star1.gameObject.SetActive (false);
	}

	private void Star2Effect()
	{
		star2.gameObject.SetActive (true);
		star2.ResetToBeginning ();
		// The flag is cleared before use, so one transfer result opens the skill effect only once.
		if (isTransfer) {
			isTransfer= false;
			GUIManager.TranferPad.ClosePad();
			ShowNewSkillEffect();
		}
	}
	
	private void StarEffect2False()
	{
		star2.gameObject.SetActive (false);
		Close ();
	}
	
	private void FailedAnim()
	{
		TweenAlpha.Begin (animationSprite.cachedGameObject, 0.4f, 0f);
		TweenPosition.Begin (animationSprite.cachedGameObject, 0.4f,new Vector3(0f,45f,0f));
		// Close waits 0.45 s so the 0.4 s fade and move tweens finish first.
		Invoke ("Close", 0.45f);
	}

	private void Close()
	{
		parent.SetActive (false);
	}

	//阵营转移动画
	public void ShowCampEffect(int camp)
	{
		if(!gameObject.activeSelf)
		{
			ShowPad(true);
		}
        CampParent.SetActive(true);
        CampSprite.cachedGameObject.SetActive(true);
		// Camp 1 selects one sprite and every other value selects the other; it starts at scale
		// 0.1 and alpha 0.1 so StarEffStart can grow it in.
		CampSprite.spriteName = camp == 1 ? "正" : "邪";
		CampSprite.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		CampSprite.alpha = 0.1f;
		StarEffect.gameObject.SetActive (true);
		StarEffect.ResetToBeginning ();
		StarEffect.Play ();

		// Camp timeline: grow in at 0.07 s over 0.25 s, move to the corner at 1.4 s, burst at 1.7
		// s, burst fade at 1.9 s, parent hidden at 2.2 s.
		Invoke ("StarEffStart", 0.07f);
		Invoke ("MoveCamp", 1.4f);
	}

	private void StarEffStart()
	{
		TweenScale.Begin (CampSprite.cachedGameObject, 0.25f,Vector3.one);
        TweenAlpha.Begin(CampSprite.cachedGameObject, 0.25f, 1f);
	}
	
	private void MoveCamp()
	{
        StarEffect.gameObject.SetActive(false);
        // The sprite flies to local (-345, 300) and shrinks to 0.3 in the same 0.3 s that the
        // burst is delayed by.
        TweenPosition.Begin(CampSprite.cachedGameObject, 0.3f, new Vector3(-345f, 300, 0f));
        TweenScale.Begin(CampSprite.cachedGameObject, 0.3f, new Vector3(0.3f, 0.3f, 0.3f));
		
		Invoke ("ShowBombEffect", 0.3f);
	}

	private void ShowBombEffect()
	{
        BombObj.SetActive(true);
        BombStar.SetActive(true);
        // The burst starts at scale 0 and alpha 0.4 and reaches full size and alpha in 0.1 s,
        // while the camp sprite fades over 0.2 s.
        BombObj.transform.localScale = Vector3.zero;
		UISprite a = BombObj.GetComponent<UISprite>();
        a.alpha = 0.4f;

		TweenAlpha.Begin (CampSprite.cachedGameObject, 0.2f, 0f);
        TweenScale.Begin(BombObj, 0.1f, Vector3.one);
        TweenAlpha.Begin(BombObj, 0.1f, 1f);
		Invoke ("BombOver", 0.2f);
	}

	private void BombOver()
	{
		TweenAlpha.Begin(BombObj, 0.3f, 0.3f);
		Invoke ("CloseCampEff", 0.3f);
	}

	private void CloseCampEff()
	{
		CampParent.SetActive (false);
	}

    public GameObject CampParent;
	public UISprite CampSprite;
	public UISpriteAnimation StarEffect;
	public GameObject BombObj;
	public GameObject BombStar;

	//显示新技能
	public GameObject AnimParent;
	public UISpriteAnimation Anim;

	/// <summary>
	/// The skill panel opens 0.5 s into the animation and the animation parent is hidden at 1.5 s.
	/// </summary>
	public void ShowNewSkillEffect()
	{
		if(!gameObject.activeSelf)
		{
			ShowPad(true);
		}
		AnimParent.SetActive (true);
		Anim.ResetToBeginning ();
		Anim.Play ();

		Invoke ("ShowSkillPad", 0.5f);
		Invoke ("ShowNewSkillFalse", 1.5f);
	}

	private void ShowSkillPad()
	{
		GUIManager.SkillPanel.ShowPad(true);
	}

	private void ShowNewSkillFalse()
	{
		AnimParent.SetActive (false);
	}
}
