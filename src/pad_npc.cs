/*
 * Runs an NPC dialog panel that shows an NPC or player model, dialogue text, mission rewards and
 * one action button whose meaning depends on a stored state code. OpenNpcFunOrMis, OpenNPCFun and
 * OpenNpcMission record the current NPC and mission, show the panel, and then fill it with a
 * level-entry list (EnterLevel), mission text (_setMisDescAndTitle) or a plain exit prompt.
 * adjustNextbtnState stores the code that OnClickOk later uses to accept or commit a mission or to
 * enter a level. Multi-part mission-complete text is held in strarr and stepped through by Talk,
 * alternating NPC and player speakers. ShowCutSceneDialog is a separate path for scripted
 * dialogue: it runs a timed coroutine and then invokes a callback. Update slides the frame pieces,
 * reapplies render queues and counts down an auto-advance timer that calls OnClickOk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;
using UnityEngine;

public class pad_npc : PadBase
{
	/// <summary>
	/// Prototype cloned by CreateGuiBagItems for each award slot.
	/// </summary>
	public GuiBagItem templateBg;
	public GameObject Type1;
	public UILabel npcName;

	public UILabel desc;

	public UILabel btn_ok_text;

	public Transform itemCont;

	public GameObject awardItem;

	public GameObject topPic;

	public GameObject bottomPic;

	public GameObject bg;

	public GameObject modeCont;

	public GameObject btn_next;

	public GameObject btn_getaward;

	public GuiBagItem[] awardItems;

	public GameObject ladyguiderparent;

	/// <summary>
	/// _isfirst gates the one-time load of _misConf in OpenNpcMission; _isauto is cleared at that
	/// point and read in onOpenNpcMission.
	/// </summary>
	bool _isfirst, _isauto;
	Variant _misConf;
	uint _curNpcId;
	uint _curMisId;
	string _curMisType;
	Variant _needMisData;
	/// <summary>
	/// Set once the player confirms, so states 2 and 3 send their request only once;
	/// onOpenNpcMission resets it when a mission is opened.
	/// </summary>
	bool _has_comfirm_mis;
	/// <summary>
	/// Action code written by adjustNextbtnState and read by OnClickOk: 1 commits if the mission
	/// check passes, 2 accepts, 3 commits, 4 enters a level, and any other value closes the panel.
	/// </summary>
	int _btn_state;

	#region 脚本动画对话使用
	/// <summary>
	/// When false, OnEnd dims the main GUI again after closing the dialog.
	/// </summary>
	private bool isEndShowMainUi = true;
	/// <summary>
	/// Copied from ShowCutSceneDialog; OnSkip ignores clicks unless it is true.
	/// </summary>
	private bool canSkip = false;
	/// <summary>
	/// When true, OnEnd hides the panel and restores the award widgets.
	/// </summary>
	private bool EndCloseDialog = true;
	/// <summary>
	/// Callback run once by OnEnd, then cleared.
	/// </summary>
	private Action endAction;
	/// <summary>
	/// Running ShowDialogue coroutine, kept so a new dialog or a skip can stop it before it calls
	/// OnEnd.
	/// </summary>
	private Coroutine dialogueRoutine;
	#endregion

	/// <summary>
	/// Realtime stamp of the last render-queue refresh in Update, used to space refreshes about 0.1
	/// s apart.
	/// </summary>
	private float renderGap;

	/// <summary>
	/// Mission ids parsed once from the comma-separated no_comlete_mis config; a mission in this
	/// list opens with blank text and the exit button.
	/// </summary>
	List<uint> hideMissArr;
	/// <summary>
	/// Award list built by set_award_data; OnClickOk checks its count to decide whether rewards
	/// follow the last talk line.
	/// </summary>
	Variant awds;

	/// <summary>
	/// aniType1 slides bottomPic up to y -323 and aniType2 slides topPic down to y 340, 10 units
	/// per frame in Update.
	/// </summary>
	bool aniType1 = false;

	bool aniType2 = false;

	/// <summary>
	/// Mission-complete text split on '|'; even indices are NPC lines and odd indices are player
	/// lines.
	/// </summary>
	string[] strarr;

	/// <summary>
	/// Next strarr entry that Talk will show; OnClickOk also advances it once past the end to mark
	/// that rewards were shown.
	/// </summary>
	int index;

	/// <summary>
	/// Set when the complete text has one part, so the next OK click shows rewards instead of
	/// acting.
	/// </summary>
	bool npcTalk = false;

	Vector3 modelPos;

	/// <summary>
	/// Group with npcid and par (the chosen level id) built by EnterLevel and used by OnClickOk for
	/// state 4.
	/// </summary>
	protected Variant _funData = null;
	protected string _notAccept = string.Empty;
	protected string _completeTxt = string.Empty;
	protected string _notComplete = string.Empty;
	/// <summary>
	/// Localized fragments loaded in Awake; EnterLevel appends _notCreat when level llid info
	/// exists.
	/// </summary>
	protected string _notCreat = string.Empty;

	public UILabel labelTime;
	/// <summary>
	/// Seconds left before the dialog advances on its own; reset to 10 by OnClickOk,
	/// _setMisDescAndTitle and OnDisable.
	/// </summary>
	private float timeLeft = 10;
	private bool showTime = false;

	/// <summary>
	/// Context-menu helper that clears itemCont and rebuilds five award slots 71 units apart.
	/// </summary>
	[ContextMenu("creatckbag")]

	public void creatckbag()
	{
		awardItems = null;
		NGUITools.DestroyChildren(itemCont);

		if (awardItems == null || awardItems.Length == 0)
		{
			awardItems = CreateGuiBagItems(itemCont, 5, 71);
		}
	}

	/// <summary>
	/// Clones templateBg column times under tf in one row, with slot i at x = width * i; with 5 and
	/// 71 the slots sit at 0, 71, 142, 213 and 284. The array is indexed by slot.
	/// </summary>
	public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
	{
		GuiBagItem[] gbis = new GuiBagItem[column];

		Vector3 pos = Vector3.zero;

		for (int i = 0; i < column; ++i)
		{
			GameObject go = Instantiate(templateBg.gameObject) as GameObject;
			go.transform.parent = tf;
			pos.x = width * i;
			go.transform.localPosition = pos;
			go.transform.localScale = Vector3.one;

			go.transform.GetComponent<GuiBagItem>().Maincreat();
			go.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);

			gbis[i] = go.transform.GetComponent<GuiBagItem>();
		}

		return gbis;
	}

	/// <summary>
	/// Builds the award slots, caches localized texts and binds the background click to OnClickBg.
	/// ShowCutSceneDialog rebinds it to OnSkip, and OnEnd restores it.
	/// </summary>
	protected override void Awake()
	{
		awardItems = GuiBagItemTools.instance.CreateGuiBagItems(itemCont, 5, 71);
		_notAccept = UIUtility.GetHtmlText("LGUINpcDialogImpl", "notAccept");
		_completeTxt = UIUtility.GetHtmlText("LGUINpcDialogImpl", "completeTxt");
		_notComplete = UIUtility.GetHtmlText("LGUINpcDialogImpl", "notComplete");
		_notCreat = UIUtility.GetHtmlText("LGUINpcDialogImpl", "notCreat");

		UIEventListener.Get(this.bg).onClick = this.OnClickBg;
		modelPos = ladyguiderparent.transform.localPosition;
	}
	/// <summary>
	/// Closes the panel, restores the main GUI alpha and plays the click sound.
	/// </summary>
	public void OnClickBg(GameObject og)
	{
		ShowPad(false, 0);
		GUIManager.MainGUIPanel.ChangeAlpha(true);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	/// <summary>
	/// Trace with strarr of three parts: _setMisDescAndTitle shows part 0 and sets index to 1.
	/// Clicks then show part 1, then part 2, which moves index to 3. At index 3 with awards, the
	/// next click shows rewards and sets index to 4. The click after that falls through and acts on
	/// _btn_state.
	/// </summary>
	public void OnClickOk()
	{
		// Each click re-arms the countdown, so auto-advance restarts from ten seconds.
		timeLeft = 10;
		showTime = true;
		// Requires more than one part; single-part text is handled through npcTalk instead.
		if (strarr != null && strarr.Length > 1 && strarr.Length - 1 >= index)
		{
			Talk();
			UIUtility.SetActive(awardItem, false);
			return;
		}
		else if (strarr != null && strarr.Length == index && awds._arr.Count > 0)
		{
			ShowReward(true);
			index++;
			return;
		}
		else if (npcTalk && index == 0)
		{
			npcTalk = false;
			ShowReward(true);
			return;
		}

		// Leaving the talk sequence, so the next mission starts from a clean strarr and index.
		strarr = null;
		index = 0;
		GUIManager.MainGUIPanel.ChangeAlpha(true);

		if (_btn_state == 1)
		{
			// State 1 commits only when this mission check passes; otherwise the click only
			// restores alpha and plays the sound.
			if (GameDataManager.missionData.is_attchk_commit_mis(_curMisId))
			{
				_has_comfirm_mis = true;
				comit_mis(_curMisId, false, false);
			}
		}
		else if (_btn_state == 2)
		{
			// Guard so repeated clicks or the auto-timer do not send the accept again.
			if (_has_comfirm_mis)
			{
				return;
			}
			_has_comfirm_mis = true;

			accept_mis(_curMisId);
		}
		else if (_btn_state == 3)
		{
			if (_has_comfirm_mis)
			{
				return;
			}
			_has_comfirm_mis = true;
			comit_mis(_curMisId);
		}
		else if (_btn_state == 4)
		{
			// _funData comes from EnterLevel; par holds the level id chosen there.
			GUIManager.ScriptEnter.EnterScript((uint)_funData["par"], (uint)_funData["npcid"]);
		}
		else
		{
			ShowPad(false, 0);
		}
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}
	/// <summary>
	/// Either fills the award slots for the current mission or hides them, then clears the text and
	/// respawns the current NPC model at unit scale.
	/// </summary>
	private void ShowReward(bool ShowReard)
	{
		if (ShowReard)
		{
			set_award_data(_curMisId);
		}
		else
		{
			awardItem.SetActive(false);
		}
		desc.text = null;
		NGUITools.DestroyChildren(modeCont.transform);
		NpcData npcdata = null;
		SystemManager.database.npcIndexs.TryGetValue((int)_curNpcId, out npcdata);
		if (npcdata != null)
		{
			modeCont.transform.localScale = Vector3.one;
			GameManager.assetBundleNew.CreateUIModelAB(npcdata.modelId, modeCont.transform);
		}
	}
	public void OnClickClose()
	{
		ShowPad(false, 0);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	/// <summary>
	/// Sends only the mission id to the server.
	/// </summary>
	public void accept_mis(uint misid)
	{
		c2s_accept_mis request = new c2s_accept_mis();
		request.misid = misid;
		NetworkManager.ClientHandle.Send(request);
	}

	/// <summary>
	/// Only misid is placed in the request.
	/// </summary>
	public void comit_mis(uint misid, bool double_awd = false, bool cost_bndyb = false)
	{
		c2s_comit_mis request = new c2s_comit_mis();
		request.misid = misid;
		NetworkManager.ClientHandle.Send(request);
	}

	/// <summary>
	/// Type 1 is the NPC mission view: the frame pieces move off-screen only when the panel was
	/// inactive, so the slide runs only on first show, and a random voice line plays with a head
	/// speech bubble. Type 3 is the cutscene view: the pieces sit at their final spots and the main
	/// GUI is dimmed. Hiding restores the main GUI alpha.
	/// </summary>
	public override void ShowPad(bool isShow, int type)
	{
		if (isShow)
		{
			Type1.SetActive(false);

			if (type == 1)
			{
				Type1.SetActive(true);

				if (!gameObject.activeSelf)
				{
					topPic.transform.localPosition = new Vector3(0, 442, 0);
					bottomPic.transform.localPosition = new Vector3(0, -475, 0);

					aniType1 = true;
					aniType2 = true;
				}

				// Reads _curNpcId, so OpenNpcMission must set it before calling here.
				NpcData npcData = SystemManager.database.GetNpcDataById((int)_curNpcId);
				if (npcData != null)
				{
					List<string> soundNames = npcData.GetSoundNames();
					if (soundNames != null && soundNames.Count > 0)
					{
						int index = UnityEngine.Random.Range(0, soundNames.Count);
						GameManager.audioManager.PlayPeristSoundWithName(npcData.id.ToString(), soundNames[index], false, false);

						if (NpcManager.Instance != null)
						{
							BaseController npc = NpcManager.Instance.GetNpc(_curNpcId);
							if(npc!=null && GUIManager.headsDisplay!=null)
							{
								GUIManager.headsDisplay.HeadSpeak(npc, soundNames[index]);
							}
						}
					}
				}
			}
			else if (type == 3)
			{
				Type1.SetActive(true);

				GUIManager.MainGUIPanel.ChangeAlpha(false);

				if (!gameObject.activeSelf)
				{
					topPic.transform.localPosition = new Vector3(0, 340, 0);
					bottomPic.transform.localPosition = new Vector3(0, -323, 0);

					aniType1 = false;
					aniType2 = false;
				}
			}
		}
		else
		{
			GUIManager.MainGUIPanel.ChangeAlpha(true);
		}

		// Calls the base single-argument version, not this class's override below.
		base.ShowPad(isShow);
	}

	/// <summary>
	/// On hide, also re-shows the main GUI panel.
	/// </summary>
	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);

		if (!isShow)
		{
			GUIManager.MainGUIPanel.ShowPad(true);
		}
	}

	/// <summary>
	/// Shows timed scripted dialogue, replacing "playername" in the text with the character name.
	/// The speaker "player" forces the player model; otherwise npcid picks the model. Any running
	/// dialog coroutine is stopped first, so each call leads to at most one OnEnd from its own
	/// timer.
	/// </summary>
	public void ShowCutSceneDialog(string showWords, string speakName, float showtime, Action end, bool cSkip = false, int npcid = 0, bool isEndShowMainUi = true, bool endCloseDialog = false)
	{
		_curNpcId = 0;
		canSkip = cSkip;
		this.isEndShowMainUi = isEndShowMainUi;
		this.EndCloseDialog = endCloseDialog;
		endAction = end;
		desc.text = showWords.Replace("playername", PlayerManager.characterInfo.name);
		if (speakName.Equals("player"))
		{
			npcName.text = PlayerManager.characterInfo.name;
			npcid = 0;
		}
		else
		{
			npcName.text = speakName;
		}
		ShowPad(true, 3);

		NGUITools.DestroyChildren(modeCont.transform);
		NGUITools.DestroyChildren(ladyguiderparent.transform);
		if (npcid != 0)
		{
			modeCont.transform.localScale = Vector3.one;
			NpcData npcdata = null;
			SystemManager.database.npcIndexs.TryGetValue(npcid, out npcdata);
			if (npcdata != null)
			{
				// The NPC with id 9009 goes under ladyguiderparent at 250 times modelscale, so
				// modelscale 1.2 gives 300; other NPCs go under modeCont at 170.
				int scaleSave = 250;
				if (npcdata.modelscale > 0)
				{
					scaleSave = (int)(npcdata.modelscale * scaleSave);
				}
				if (npcdata.id == 9009)
				{
					GameManager.assetBundleNew.CreateUIModelAB(npcdata.modelId, ladyguiderparent.transform, false, true, scaleSave, () =>
					{
						SetUpRenderQueue();
					});
				}
				else
				{
					scaleSave = 170;
					GameManager.assetBundleNew.CreateUIModelAB(npcdata.modelId, modeCont.transform, false, true, scaleSave, () =>
					{
						SetUpRenderQueue();
					});
				}
			}
		}
		else
		{
			GuiModelBag mb = NGUITools.AddMissingComponent<GuiModelBag>(modeCont);
			if (mb != null)
			{
				modeCont.transform.localScale = Vector3.one * 1.7f;
				mb.SpawnGuiCharModel(modeCont.transform, PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.sex, PlayerManager.characterInfo.clothing, PlayerManager.characterInfo.weapon_right_, 0, false, false, ()=> 
				{
					SetUpRenderQueue();
				},150);
			}
		}

		// The background and the next button both become skip targets until OnEnd restores the
		// normal click.
		UIEventListener.Get(this.bg).onClick = this.OnSkip;

		if (btn_getaward != null)
		{
			btn_getaward.SetActive(false);
		}
		if (awardItem != null)
		{
			this.awardItem.SetActive(false);
		}
		if (this.btn_next != null)
		{
			this.btn_next.SetActive(true);
			UIEventListener.Get(this.btn_next).onClick = this.OnSkip;
		}
		if (dialogueRoutine != null)
		{
			StopCoroutine(dialogueRoutine);
		}
		dialogueRoutine = StartCoroutine(ShowDialogue(showWords, speakName, showtime));
	}

	/// <summary>
	/// Stops the timer before ending, so OnEnd does not run a second time when the coroutine
	/// finishes.
	/// </summary>
	private void OnSkip(GameObject go)
	{
		if (canSkip)
		{
			if (dialogueRoutine != null)
			{
				StopCoroutine(dialogueRoutine);
				dialogueRoutine = null;
			}
			OnEnd();
		}
	}
	/// <summary>
	/// Waits showTime seconds of Time.time, which follows Time.timeScale, then clears the handle
	/// and ends the dialog.
	/// </summary>
	IEnumerator ShowDialogue(string showWords, string speakName, float showTime)
	{
		float starttime = Time.time;
		while (Time.time - starttime < showTime)
		{
			yield return null;
		}
		dialogueRoutine = null;
		OnEnd();
	}

	/// <summary>
	/// Closes the panel only when EndCloseDialog is set. In that case ShowPad(false, 0) lightens
	/// the main GUI, and it is dimmed again if isEndShowMainUi is false.
	/// </summary>
	void OnEnd()
	{
		if (EndCloseDialog)
		{
			ShowPad(false, 0);
			if (btn_getaward != null)
			{
				btn_getaward.SetActive(true);
			}
			if (awardItem != null)
			{
				this.awardItem.SetActive(true);
			}
			if (!isEndShowMainUi)
			{
				GUIManager.MainGUIPanel.ChangeAlpha(false);
			}
		}
		if (this.btn_next != null)
		{
			this.btn_next.SetActive(false);
			UIEventListener.Get(this.btn_next).onClick = null;
		}
		// The callback is cleared before it runs, so a new ShowCutSceneDialog started inside it
		// keeps its own endAction.
		Action act = endAction;
		endAction = null;
		UIEventListener.Get(this.bg).onClick = this.OnClickBg;
		if(act!=null)
			act();
	}

	/// <summary>
	/// Finds the active draw call of the panel named "Pad_Npc" (the last match wins) and copies its
	/// finalRenderQueue onto every renderer material under both model containers, so the 3D models
	/// sort with the NGUI panel. Does nothing while modeCont is inactive or no such draw call
	/// exists.
	/// </summary>
	public void SetUpRenderQueue()
	{
		if (modeCont != null && modeCont.gameObject.activeSelf)
		{
			UIDrawCall uidrawcall = null;
			for (int i = 0; i < UIDrawCall.activeList.size; i++)
			{
				if (UIDrawCall.activeList[i].panel.name == "Pad_Npc")
				{
					uidrawcall = UIDrawCall.activeList[i];
				}
			}
			if (uidrawcall == null)
			{
				return;
			}
			int renderQue = uidrawcall.finalRenderQueue;
			foreach (SkinnedMeshRenderer smr in modeCont.GetComponentsInChildren<SkinnedMeshRenderer>())
			{
				smr.material.renderQueue = renderQue;
			}
			foreach (MeshRenderer smr in modeCont.GetComponentsInChildren<MeshRenderer>())
			{
				smr.material.renderQueue = renderQue;
			}
			foreach (ParticleRenderer smr in modeCont.GetComponentsInChildren<ParticleRenderer>())
			{
				smr.material.renderQueue = renderQue;
			}
			foreach (ParticleSystem smr in modeCont.GetComponentsInChildren<ParticleSystem>())
			{
				smr.GetComponent<Renderer>().material.renderQueue = renderQue;
			}
			foreach (SkinnedMeshRenderer smr in ladyguiderparent.GetComponentsInChildren<SkinnedMeshRenderer>())
			{
				smr.material.renderQueue = renderQue;
			}
			foreach (MeshRenderer smr in ladyguiderparent.GetComponentsInChildren<MeshRenderer>())
			{
				smr.material.renderQueue = renderQue;
			}
			foreach (ParticleRenderer smr in ladyguiderparent.GetComponentsInChildren<ParticleRenderer>())
			{
				smr.material.renderQueue = renderQue;
			}
			foreach (ParticleSystem smr in ladyguiderparent.GetComponentsInChildren<ParticleSystem>())
			{
				smr.GetComponent<Renderer>().material.renderQueue = renderQue;
			}
		}
	}

	/// <summary>
	/// From the type 1 start positions, bottomPic reaches -323 on frame 17 (it overshoots to -315,
	/// then snaps back), and topPic reaches 340 on frame 12.
	/// </summary>
	void Update()
	{
		if (aniType1)
		{
			Vector3 pos = bottomPic.transform.localPosition;
			if (pos.y >= -323)
			{
				bottomPic.transform.localPosition = new Vector3(0, -323, 0);
				aniType1 = false;
			}
			else
			{
				bottomPic.transform.localPosition = new Vector3(0, bottomPic.transform.localPosition.y + 10, 0);
			}
		}

		if (aniType2)
		{
			Vector3 pos = topPic.transform.localPosition;
			if (pos.y <= 340)
			{
				topPic.transform.localPosition = new Vector3(0, 340, 0);
				aniType2 = false;
			}
			else
			{
				topPic.transform.localPosition = new Vector3(0, topPic.transform.localPosition.y - 10, 0);
			}
		}
		// Refreshes render queues about every 0.1 s of real time, so models that finish loading
		// later still sort correctly.
		if (Time.realtimeSinceStartup - renderGap > 0.1f)
		{
			renderGap = Time.realtimeSinceStartup;
			SetUpRenderQueue();
		}

		setEndTime();
	}

	/// <summary>
	/// An NPC listed in the current level's diff table opens its function; any other NPC opens its
	/// mission dialog.
	/// </summary>
	public void OpenNpcFunOrMis(uint npcid, uint misid)
	{
		if (_isInLvlNpc(npcid))
		{
			OpenNPCFun(npcid);
		}
		else
		{
			OpenNpcMission(npcid, misid);
		}
	}

	/// <summary>
	/// Returns false outside a level or without level config. When the config has a camp list, it
	/// uses the diff list of the entry whose id matches the player's camp; otherwise it uses the
	/// top-level diff list. Returns true if any entry's npcid matches.
	/// </summary>
	protected bool _isInLvlNpc(uint npcid)
	{
		bool flag = false;
		if (!GameDataManager.levelData.in_level)
		{
			return false;
		}
		int lvlTpid = GameDataManager.levelData.current_lvl;
		Variant lvlConf = LoadConfigManager.clientGeneralConfig.GetMultiLvlConf(lvlTpid, (int)PlayerManager.characterInfo.camp);
		if (lvlConf == null)
		{
			return false;
		}
		List<Variant> diff = null;
		
		if (lvlConf.ContainsKey("camp"))
		{
			List<Variant> arr = lvlConf["camp"]._arr;
			int com = (int)PlayerManager.characterInfo.camp;
			for (int i = 0; i < arr.Count; i++)
			{
				Variant item = arr[i];
				if ((int)item["id"] == com)
				{
					diff = item["diff"]._arr;
					break;
				}
			}
		}
		else
		{
			diff = lvlConf["diff"]._arr;
		}
		if (diff != null)
		{
			for (int i = 0; i < diff.Count; i++)
			{
				Variant diffValue = diff[i];
				if (diffValue.ContainsKey("npcid") && (uint)diffValue["npcid"] == npcid)
				{
					flag = true;
					break;
				}
			}
		}
		return flag;
	}

	/// <summary>
	/// A linkopen function entry takes priority. Otherwise a camp mismatch shows a tip and stops,
	/// and a matching or absent camp opens the mission panel.
	/// </summary>
	public void OpenNPCFun(uint npcid)
	{
		Variant insDic = _getNpcLinkOpen(npcid);
		if (insDic != null)
		{
			UrlTrigger.Linkfun(insDic["par"]._str);
			return;
		}
		Variant npcData = LoadConfigManager.svrNpcConfig.get_npc_data(npcid);
		if (npcData != null && npcData.ContainsKey("camp"))
		{
			uint camp = PlayerManager.characterInfo.camp;

			if ((uint)npcData["camp"] != camp)
			{
				string par = SystemManager.database.GetLanguagePark("LGUINpcDialogImpl", "camp");
				UIToolTipManager.Instance.ShowPopTipMessage(par);
				return;
			}
		}

		OpenPanelWithOutMis((int)npcid);
	}

	/// <summary>
	/// Opens the NPC's first mission, or mission 0 when it has none.
	/// </summary>
	public void OpenPanelWithOutMis(int npcid)
	{
		Variant mislist = GameDataManager.missionData.get_first_mis_npc(npcid);
		if (mislist.Count > 0)
		{
			OpenNpcMission((uint)npcid, mislist._arr[0]._uint);
		}
		else
		{
			OpenNpcMission((uint)npcid, 0);
		}
	}

	/// <summary>
	/// Stores the NPC, mission, type and extra data before ShowPad, which reads _curNpcId for the
	/// voice line.
	/// </summary>
	public void OpenNpcMission(uint npcid, uint misid, string misType = "mission", Variant needData = null)
	{
		_curNpcId = npcid;
		_curMisId = misid;
		_curMisType = misType;
		_needMisData = needData;
		this.ShowPad(true, 1);
		if (_isfirst)
		{
			_isfirst = false;
			_isauto = false;
			_misConf = LoadConfigManager.clientGeneralConfig.GetAutoMis() ;
		}
		onOpenNpcMission(_curNpcId, _curMisId);
	}

	/// <summary>
	/// Does nothing without server NPC config, and stops the auto AI before filling the dialog.
	/// Mission 0 shows the exit button with the NPC's default text, plus the level list when the
	/// NPC has lentry. A "mission" type loads rewards and then the text; "qamission" shows text
	/// only when qaok is true.
	/// </summary>
	void onOpenNpcMission(uint npcid, uint misid)
	{
		Variant npcData = LoadConfigManager.svrNpcConfig.get_npc_data(npcid);
		if (npcData == null)
		{
			return;
		}

		PlayController.Instance.components.aiMgr.stop();
		NpcData npc = SystemManager.database.GetNpcDataByType((int)npcid);
		npcName.text = npc.name;
		awardItem.SetActive(false);
		if (misid == 0)
		{
			adjustNextbtnState(0);

			_setMisDescAndTitle();
		   
			if (npcData.ContainsKey("lentry"))
			{
				EnterLevel(npcData, npcid);
			}
			return;
		}

		if (hideMissArr == null)
		{
			string noComleteMis = (string)LoadConfigManager.clientGeneralConfig.GetCommonConf("no_comlete_mis");
			string[] misArr = noComleteMis.split(",");
			hideMissArr = new List<uint>();
			for (int i = 0; i < misArr.Length; i++)
			{
				hideMissArr.Add(misArr[i].ToUint());
			}
		}

		if (hideMissArr.IndexOf(misid) > -1)
		{
			desc.text = string.Empty;
			adjustNextbtnState(0);
			return;
		}
		// Rewards are loaded before the text, because _setMisDescAndTitle reads
		// awardItem.activeSelf to place the text.
		if (_curMisType == "mission")
		{
			set_award_data(_curMisId);
			_setMisDescAndTitle();
		}
		else if (_curMisType == "qamission" && _needMisData!=null && _needMisData.ContainsKey("qaok") && _needMisData["qaok"]._bool)
		{
			_setMisDescAndTitle();
		}

		_has_comfirm_mis = false;
		
		if (_isauto && (bool)_misConf)
		{
			Variant mis = LoadConfigManager.svrMissionConfig.get_mission_conf(_curMisId, PlayerManager.characterInfo.camp);
			if (mis.ContainsKey("double_yb"))
			{
				return;
			}
			int lvl = (int)PlayerManager.characterInfo.level;
			if (lvl < _misConf["minlvl"]._int || lvl > _misConf["maxlvl"]._int)
			{
				if(_misConf.ContainsKey("misid"))
				{
					if (!GameDataManager.missionData.is_mis_has_complete((uint)_misConf["misid"]))
					{
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets talk state and the countdown, respawns the NPC model and picks the text. A dialog id
	/// in _needMisData shows its first '|' part with state 3. Mission states 2 and 3 use the
	/// complete text with state 1. Otherwise mission config gives the description with state 2.
	/// Without config, the per-NPC text shows and the button keeps its earlier state.
	/// </summary>
	protected void _setMisDescAndTitle()
	{
		strarr = null;
		index = 0;
		timeLeft = 10;
		showTime = true;
		NGUITools.DestroyChildren(modeCont.transform);
		NGUITools.DestroyChildren(ladyguiderparent.transform);
		NpcData npcdata = null;
		SystemManager.database.npcIndexs.TryGetValue((int)_curNpcId, out npcdata);
		if (npcdata != null)
		{
			modeCont.transform.localScale = Vector3.one;
			GameManager.assetBundleNew.CreateUIModelAB(npcdata.modelId, modeCont.transform);
		}

		Variant mislocal = LoadConfigManager.svrMissionConfig.get_mission_conf(_curMisId, PlayerManager.characterInfo.camp);
		string misdesc = SystemManager.database.GetLanguagePark("npcDialog", _curNpcId.ToString());
		string[] descArr = null;
		string didstr = string.Empty;
		if (_needMisData != null && _needMisData.ContainsKey("did"))
		{
			didstr = LoadConfigManager.svrNpcConfig.get_dialog((uint)_needMisData["did"]);
			if (!didstr.IsNullOrEmpty())
			{
				descArr = didstr.split("|");
			}
		}

		int misState = GameDataManager.missionData.get_mis_state(_curMisId);
		if (descArr != null && descArr.Length > 0)
		{
			string dip = descArr.shift();
			misdesc = dip;
			adjustNextbtnState(3);
		}
		else if (misState == 2 || misState == 3)
		{
			if (mislocal != null)
			{
				misdesc = SystemManager.database.GetLanguagePark("misComplete", _curMisId.ToString());
				UIUtility.SetActive(awardItem, false);

				// With several parts, Talk shows the first NPC line and returns early, leaving
				// desc as NpcTalk set it.
				strarr = misdesc.Split('|');
				if (strarr.Length > 1)
				{
					Talk();
					_btn_state = 1;
					adjustNextbtnState(1);
					return;
				}
				else
				{
					index = 0;
					npcTalk = true;
				}
			}
			adjustNextbtnState(1);
		}
		else if (mislocal != null)
		{
			misdesc = SystemManager.database.GetLanguagePark("misDesc", _curMisId.ToString());
			adjustNextbtnState(2);          
		}
		desc.text = misdesc;
		SetUpRenderQueue();
		// Text sits at y 146 when awards are visible and at 125 otherwise.
		if (!string.IsNullOrEmpty(misdesc) && awardItem.activeSelf)
		{
			desc.transform.localPosition = new Vector3(desc.transform.localPosition.x, 146f, desc.transform.localPosition.z);
		}
		else
		{
			desc.transform.localPosition = new Vector3(desc.transform.localPosition.x, 125f, desc.transform.localPosition.z);
		}
	}

	/// <summary>
	/// A level is listed only if its accept mission is active, its finish mission is not complete,
	/// its prerequisite (when nonzero) is complete, and it passes the city-war and time checks.
	/// _funData gets the last level id that is listed.
	/// </summary>
	public void EnterLevel(Variant npc_conf, uint npcid)
	{
		string levelDesc = string.Empty;
		string tpl = UIUtility.GetHtmlText("LGUINpcDialogImpl", "levelName");
		string[] lvls;
		List<Variant> lvlArr = new List<Variant>();
		Variant cfgData = LoadConfigManager.clientGeneralConfig.get_npcLentry((int)npcid);
		// With a configured entry group, only the NPC's lentry levels also in the group's comma
		// list are kept; for example, group "101,102" and lentry 101 and 103 leave only 101.
		// lvlGrpDic serves as a set.
		if (cfgData != null && cfgData["entergrp"][0] != null)
		{
			Variant inslvlgrp = LoadConfigManager.clientGeneralConfig.GetLvlGrp((int)cfgData["entergrp"][0]);
			string instr = inslvlgrp["lvls"]._str;
			lvls = instr.split(",");
			Variant lvlGrpDic = new Variant();
			for (int i = 0; i < lvls.Length; i++)
			{
				lvlGrpDic[lvls[i]] = lvls[i];
			}
			foreach (string lvl in npc_conf["lentry"]._dct)
			{
				if (lvlGrpDic.ContainsKey(lvl))
				{
					lvlArr.Add(lvl);
				}
			}
		}
		else
		{
			lvlArr = npc_conf["lentry"]._arr;
		}
		uint lvlTpid = 0;
		uint enterTpid = 0;
		for (int i = 0; i < lvlArr.Count; ++i)
		{
			lvlTpid = (uint)lvlArr[i];
			Variant inslvl = LoadConfigManager.svrLevelConfig.get_level_data(lvlTpid);
			if (inslvl == null)
			{
				continue;
			}
			if (inslvl.ContainsKey("acceptmis"))
			{
				uint chkAcceptMis = (uint)inslvl["acceptmis"];
				Variant info = GameDataManager.missionData.get_accept_mis_info(chkAcceptMis);
				if (info == null)
				{
					continue;
				}
			}
			if (inslvl.ContainsKey("finmis"))
			{
				uint finMis = (uint)inslvl["finmis"];
				bool complete = GameDataManager.missionData.is_mis_has_complete(finMis);
				if (complete)
				{
					continue;
				}
			}
			if (inslvl.ContainsKey("premis"))
			{
				uint preMis = (uint)inslvl["premis"];
				if (preMis > 0)
				{
					bool precomplete = GameDataManager.missionData.is_mis_has_complete(preMis);
					if (!precomplete)
					{
						continue;
					}
				}

			}
			if (inslvl.ContainsKey("cltwarid") && !GameDataManager.levelData.is_city_war((uint)inslvl["cltwarid"], (uint)inslvl["tpid"]))
			{
				continue;
			}
			if (inslvl.ContainsKey("tmchk") && UIUtility.IsLvlClosed(inslvl["tmchk"]._arr))
			{
				continue;
			}
			enterTpid = lvlTpid;
			msg_lvls llinfo = GameDataManager.levelData.get_lvl_llid(lvlTpid);
			// Assigned rather than appended, so only the last level that passes the checks is
			// described.
			levelDesc = DebugTrace.Printf(tpl, new string[] { SystemManager.database.GetLanguagePark("levelName", (string)inslvl["tpid"])});
			if ((int)inslvl["lmtp"] == 2)
			{
				string lmtp = UIUtility.GetHtmlText("LGUINpcDialogImpl", "teamMsg");
				levelDesc += lmtp;
			}

			// The remaining count shows only when it is 0 or more, with a VIP bonus appended when
			// the bonus is positive.
			int residueCnt = GameDataManager.levelData.get_lvl_residue_cnt((uint)inslvl["tpid"]);
			if (residueCnt >= 0)
			{
				string lvlAddCntDesc = string.Empty;

				bool isVip = GameDataManager.vipInfoData.isVip();
				if (isVip)
				{
					int lvlAddCnt = GameDataManager.vipInfoData.getLtpcntByID((int)inslvl["tpid"]);
					if (lvlAddCnt != 0)
					{
						int tmpCnt = lvlAddCnt;
						if (tmpCnt > 0)
						{
							string lvlAddCntParkKey = SystemManager.database.GetLanguagePark("LGUINpcDialogImpl", "vip_cnt");
							lvlAddCntParkKey = DebugTrace.Printf(lvlAddCntParkKey, new string[] { tmpCnt.ToString()});
							lvlAddCntDesc += lvlAddCntParkKey;
						}
					}
				}
				string lvlRemainCnt = UIUtility.GetHtmlText("LGUINpcDialogImpl", "lvl_remain_cnt");
				levelDesc += DebugTrace.Printf(lvlRemainCnt, new string[] { residueCnt.ToString(), lvlAddCntDesc});
			}
			if (llinfo == null)
			{
				levelDesc += string.Empty;
			}
			else
			{
				levelDesc += _notCreat;
			}
		}
		_funData = APP.createGroup(new object[] { "npcid", npcid, "par", enterTpid});
		desc.text = levelDesc;
		// No passing level leaves enterTpid at 0, which gives the exit button.
		adjustNextbtnState(enterTpid != 0 ? 4 : 0);
	
	}

	/// <summary>
	/// Shows the award area first; it stays visible if the config or award lookup returns null. A
	/// nonzero rmis scales each integer value v to v + (v / 100) * appwd with integer division, so
	/// v 250 and appwd 20 give 250 + 2 * 20 = 290. Empty awards fall back to the config's award
	/// list. Slots beyond the count are hidden, and the table is repositioned.
	/// </summary>
	public void set_award_data(uint mid)
	{
		awardItem.SetActive(true);

		Variant award = GameDataManager.missionData.get_mis_award(mid, -1);
		Variant mislocal = LoadConfigManager.svrMissionConfig.get_mission_conf(mid, PlayerManager.characterInfo.camp);
		if (mislocal == null)
		{
			return;
		}
		if (award == null)
		{
			return;
		}

		Variant newawd = new Variant();

		if (mislocal.ContainsKey("rmis") && mislocal["rmis"]._int > 0)
		{

			int appwd = GameDataManager.rmissionData.GetRmisAppwdExp(mislocal["rmis"]._int, mid);

			for (int i = 0; i < award.StrKeys.Count; ++i)
			{
				string k = award.StrKeys[i];
				newawd[k] = award[k];

				if (newawd[k].isInteger)
				{
					newawd[k] = (Variant)((award[k]._int) + ((award[k]._int / 100) * appwd));
				}
			}

			awds = UIUtility.GetAwardItems(newawd);

		}
		else
		{
			awds = UIUtility.GetAwardItems(award);
		}
		if (awds.Count == 0)
		{
			awds = UIUtility.GetAwardItems(mislocal["awards"]["award"]);
		}

		for (int i = 0; i < awardItems.Length; ++i)
		{
			if (i < awds._arr.Count)
			{
				awardItem.SetActive(true);
				awardItems[i].SetActive(true);
				awardItems[i].ShowAwdInfo(awds[i]);
				awardItems[i].ActionOnClick = OnClickGuiBagItem;
			}
			else
			{
				awardItems[i].SetActive(false);
			}
		}

		if (itemCont != null)
		{
			UITable table = itemCont.GetComponent<UITable>();
			if (table != null)
			{
				table.Reposition();
			}
		}
	}

	void OnClickGuiBagItem(GuiBagItem bi)
	{

	}

	/// <summary>
	/// Sets the button label for each code and stores the code for OnClickOk; 0 and unknown codes
	/// get the exit label.
	/// </summary>
	protected void adjustNextbtnState(int state = 0)
	{
		switch (state)
		{
			case 1:
				this.btn_ok_text.text = "터치하여 계속";
				break;
			case 2:
				this.btn_ok_text.text = "수락";
				break;
			case 3:
				this.btn_ok_text.text = "다음단계";
				break;
			case 4:
				this.btn_ok_text.text = "던전진입";
				break;
			default:
				this.btn_ok_text.text = "터치하여 나가기";
				break;

		}
		_btn_state = state;
	}

	/// <summary>
	/// Stops the countdown so a hidden panel does not advance on its own.
	/// </summary>
	protected override void	OnDisable()
	{
		base.OnDisable();
		this.showTime = false;
		this.timeLeft = 10;
	}
	/// <summary>
	/// The label shows whole seconds, so 9.6 displays as 9. At zero it calls OnClickOk once, and
	/// because OnClickOk re-arms the timer, the dialog keeps advancing every ten seconds while
	/// enabled.
	/// </summary>
	private void setEndTime()
	{
		if (showTime)
		{
			if (timeLeft > 0)
			{
				timeLeft -= Time.deltaTime;
				labelTime.text = string.Format("{0}초후 자동스킵", (int)timeLeft);
				if (timeLeft <= 0)
				{
					showTime = false;
					this.OnClickOk();
				}
			}
			else
			{
				showTime = false;
				this.OnClickOk();
			}
		}
	}

	/// <summary>
	/// Needs a non-null strarr and index below its length. Odd indices are player lines and even
	/// indices are NPC lines; a trailing '$' is passed as the flag.
	/// </summary>
	public void Talk()
	{
		if (index % 2 == 1)
		{
			PlayPlayerTalk(strarr[index], strarr[index].EndsWith("$"));
		}
		else
		{
			NpcTalk(strarr[index], strarr[index].EndsWith("$"));
		}

		index++;
	}

	/// <summary>
	/// Strips the trailing '$' when flagged and shows the player's own model at 1.7 scale.
	/// </summary>
	public void PlayPlayerTalk(string content, bool showRewrd)
	{
		if (showRewrd)
		{
			desc.text = content.Substring(0, content.Length - 1);
		}
		else
		{
			desc.text = content;
		}
		NGUITools.DestroyChildren(modeCont.transform);
		GuiModelBag mb = NGUITools.AddMissingComponent<GuiModelBag>(modeCont);
		if (mb != null)
		{
			modeCont.transform.localScale = Vector3.one * 1.7f;
			mb.SpawnGuiCharModel(modeCont.transform, PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.sex, PlayerManager.characterInfo.clothing, PlayerManager.characterInfo.weapon_right_, 0, false, false, () =>
			{
				SetUpRenderQueue();
			}, 150);
		}
	}

	/// <summary>
	/// Shows the text unchanged and respawns the current NPC's model at unit scale.
	/// </summary>
	public void NpcTalk(string content, bool ShowReard)
	{
		desc.text = content;
		NGUITools.DestroyChildren(modeCont.transform);
		NGUITools.DestroyChildren(ladyguiderparent.transform);
		NpcData npcdata = null;
		SystemManager.database.npcIndexs.TryGetValue((int)_curNpcId, out npcdata);
		if (npcdata != null)
		{
			NGUITools.DestroyChildren(modeCont.transform);
			modeCont.transform.localScale = Vector3.one;
			GameManager.assetBundleNew.CreateUIModelAB(npcdata.modelId, modeCont.transform);
		}
	}

	/// <summary>
	/// Returns the first function entry with tp "linkopen", or null.
	/// </summary>
	protected Variant _getNpcLinkOpen(uint npcid)
	{
		Variant npcData = LoadConfigManager.clientGeneralConfig.GetNpcFunData(npcid);
		if (npcData != null)
		{
			List<Variant> funArr = npcData["fun"]._arr;
			for (int i = 0; i < funArr.Count; i++)
			{
				Variant item = funArr[i];
				if ("linkopen" == (string)item["tp"])
				{
					return item;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Strips a trailing '$' from every strarr entry in place; strarr must be non-null.
	/// </summary>
	void handleStr()
	{
		for (int i = 0; i < strarr.Length; i++)
		{
			if (strarr[i].EndsWith("$"))
			{
				strarr[i] = strarr[i].Substring(0, strarr[i].Length - 1);
			}
		}
	}

}
