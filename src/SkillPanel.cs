using System.Collections.Generic;
using Cross;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The skill screen: four left tabs (skills, qigong, books, cloak skills), the selected skill's
/// info and the upgrade buttons of its rows (skillprefab, PlayerSkillsIntro).
/// </summary>
public class SkillPanel : PadBase
{
	/// <summary>
	/// Info of the skill row last selected, shown once one is (a tab's change hides it).
	/// </summary>
	public class SkillInfoView : MonoBehaviour
	{
		public UILabel skillName;
		public UILabel skillLevel;
		public UILabel curDesc;
		public UILabel nextDesc;

		public void SetSkillDate(NeedShowInfo info)
		{
			skillName.text = info.skillname;
			skillLevel.text = info.skillevel + "/" + info.skilllevellimit;
			curDesc.text = info.curskilldcr;
			nextDesc.text = info.nextskilldcr;
			gameObject.SetActive(true);
		}
	}

	public UIToggle LeftTog1;
	public UIToggle LeftTog2;
	public UIToggle LeftTog3;
	public UIToggle LeftTog4;
	public GameObject page1;
	public GameObject page2;
	public GameObject page3;
	public GameObject page4;
	public SkillInfoView _skillprefabpanel;
	/// <summary>
	/// The skill row the skills tab is made of, one a skill.
	/// </summary>
	public skillprefab skillTemplate;
	public CloakTips cloakTips;

	/// <summary>
	/// Tab shown now (1..4).
	/// </summary>
	public int curTogID = 1;

	/// <summary>
	/// Levels a skill may go above 20.
	/// </summary>
	public int limitAddNum;

	/// <summary>
	/// Set by an upgrade button just before upLvlQiGong; one request goes out per press.
	/// </summary>
	private bool isCanSendSkillUpMsg;

	/// <summary>
	/// Opened without a tab (the new skill's effect): the tab shown stays, the rows are refreshed.
	/// </summary>
	public override void ShowPad(bool isShow)
	{
		ShowPad(isShow, 0);
	}

	public override void ShowPad(bool isShow, int index)
	{
		base.ShowPad(isShow);
		if (isShow && index > 0)
		{
			ShowTog(index);
		}
		if (isShow)
		{
			RefreshSkills();
		}
	}

	/// <summary>
	/// The skills tab: a row for each skill the player has (but the cloak tab's), in skill id
	/// order, showing its level and whether it can go up.
	/// </summary>
	public void RefreshSkills()
	{
		System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>(GameDataManager.skillData.get_all_skill_list().Keys);
		ids.Sort();
		skillCloakprefab[] cloaks = page4.GetComponentsInChildren<skillCloakprefab>(true);
		for (int i = 0; i < ids.Count; i++)
		{
			if (System.Array.Find(cloaks, c => c.id == ids[i]) == null)
			{
				Slot(skillTemplate, page1, "skill" + ids[i]).SetData(GameDataManager.skillData.get_all_skill_list()[ids[i]]);
			}
		}
		RefreshSlots(ids, cloaks);
	}

	/// <summary>
	/// The skills tab's active skills: one a skill of the player's class on the skill bar (id / 100
	/// is the class), grey while not learnt.
	/// </summary>
	public actskillprefab actTemplate;

	/// <summary>
	/// The qigong tab's row of a class tier: the class's skills that tier (carr_lvl) opens.
	/// </summary>
	public QiskillPrefab qiTemplate;

	/// <summary>
	/// The other slots, refreshed with the skill rows: the skills tab's active skills, the qigong
	/// tab's tiers (first tier 0) and the cloak tab's slots (their skill ids are the prefab's; set
	/// while the tab is shown, as their Awake has run), in colour once learnt. The skills tab's
	/// cloak-skill label of a learnt cloak skill (pifeng + id) asks to set it up, until clicked.
	/// </summary>
	private void RefreshSlots(List<uint> ids, skillCloakprefab[] cloaks)
	{
		int carr = PlayerManager.characterInfo.carr;
		foreach (SkillTemplate sk in SystemManager.database.playerFightSkill.Values)
		{
			if (sk.skillID / 100 == carr)
			{
				Slot(actTemplate, page1, "act" + sk.skillID).SetData(KnownSkill((uint)sk.skillID));
			}
		}
		SortedDictionary<int, List<skillsInfo>> tiers = new SortedDictionary<int, List<skillsInfo>>();
		for (int i = 0; i < ids.Count; i++)
		{
			Variant conf = LoadConfigManager.svrSkillConfig.get_skill_conf((int)ids[i]);
			if (ids[i] / 100 != carr || conf == null)
			{
				continue;
			}
			int tier = conf.ContainsKey("carr_lvl") ? conf["carr_lvl"]._int : 0;
			if (!tiers.ContainsKey(tier))
			{
				tiers[tier] = new List<skillsInfo>();
			}
			tiers[tier].Add(KnownSkill(ids[i]));
		}
		foreach (KeyValuePair<int, List<skillsInfo>> t in tiers)
		{
			Slot(qiTemplate, page2, "qi" + t.Key).SetData(t.Value, t.Key);
		}
		foreach (skillCloakprefab cloak in cloaks)
		{
			bool learnt = KnownSkill(cloak.id).islearn;
			if (page4.activeInHierarchy)
			{
				cloak.SetData(cloak.id);
				cloak._setMlus(learnt);
			}
			Transform label = page1.transform.Find("pifeng" + cloak.id);
			skillPiFengStr lockSlot = label == null ? null : label.GetComponent<skillPiFengStr>();
			if (learnt && lockSlot != null && lockSlot.lockLab.text != string.Empty)
			{
				lockSlot.LockImgSystem(true);
			}
		}
	}

	/// <summary>
	/// The player's skill, or an unlearnt one where the server has sent none.
	/// </summary>
	private skillsInfo KnownSkill(uint skid)
	{
		skillsInfo info;
		if (!GameDataManager.skillData.get_all_skill_list().TryGetValue(skid, out info))
		{
			info = new skillsInfo();
			info.skid = skid;
		}
		return info;
	}

	/// <summary>
	/// The page's slot of that name, made from the template (and shown) the first time.
	/// </summary>
	private T Slot<T>(T template, GameObject page, string name) where T : Component
	{
		Transform row = page.transform.Find(name);
		if (row == null)
		{
			row = ((T)Instantiate(template)).transform;
			row.name = name;
			row.parent = page.transform;
			row.gameObject.SetActive(true);
		}
		return row.GetComponent<T>();
	}

	/// <summary>
	/// Opens on a tab, from a skill cloak row (tab 4).
	/// </summary>
	public void OpenShowPad(bool isShow, int index)
	{
		ShowPad(isShow, index);
	}

	public void showTog2()
	{
		ShowTog(2);
	}

	public void showTog3()
	{
		ShowTog(3);
		RefreshBooks();
	}

	private void ShowTog(int id)
	{
		curTogID = id;
		LeftTog1.Set(id == 1);
		LeftTog2.Set(id == 2);
		LeftTog3.Set(id == 3);
		LeftTog4.Set(id == 4);
		page1.SetActive(id == 1);
		page2.SetActive(id == 2);
		page3.SetActive(id == 3);
		page4.SetActive(id == 4);
		_skillprefabpanel.gameObject.SetActive(false);
	}

	public void setIsCanSendSkillUpMsg()
	{
		isCanSendSkillUpMsg = true;
	}

	/// <summary>
	/// One upgrade press of a skill row: asks the server to raise the skill one level.
	/// </summary>
	public void upLvlQiGong(skillsInfo info)
	{
		if (!isCanSendSkillUpMsg || info == null)
		{
			return;
		}
		isCanSendSkillUpMsg = false;
		c2s_skill_up msg = new c2s_skill_up();
		msg.skid = info.skid;
		NetworkManager.ClientHandle.Send(msg);
	}

	/// <summary>
	/// What the next level of a skill needs: its qexp skill points a level (the server's rule;
	/// the rows read qexp); null when the skill has no cost.
	/// </summary>
	public PlayerSkills.MultiNeed getSkillUpData(Variant conf, uint lvl)
	{
		if (conf == null || !conf.ContainsKey("qexp"))
		{
			return null;
		}
		PlayerSkills.MultiNeed need = new PlayerSkills.MultiNeed();
		need.qexp = conf["qexp"]._uint;
		return need;
	}

	/// <summary>
	/// What raising a book from level lvl needs: the next level's entry of the book's bk_lvl list
	/// (player level up_level, skill exp up_skexp, gold gld_cost, its needItm items); null at the
	/// book's top level.
	/// </summary>
	public PlayerSkills.MultiNeed getBookUpData(Variant conf, uint lvl)
	{
		if (conf == null || conf["bk_lvl"] == null || conf["bk_lvl"].Count <= (int)lvl + 1)
		{
			return null;
		}
		Variant next = conf["bk_lvl"][(int)lvl + 1];
		PlayerSkills.MultiNeed need = new PlayerSkills.MultiNeed();
		need.up_level = next["up_level"]._uint;
		need.up_skexp = next["up_skexp"]._uint;
		need.gld_cost = next["gld_cost"]._uint;
		if (next.ContainsKey("needItm"))
		{
			need.needItm = new System.Collections.Generic.List<PlayerSkills.NeedItem>();
			foreach (Variant itm in next["needItm"]._arr)
			{
				PlayerSkills.NeedItem n = new PlayerSkills.NeedItem();
				n.upitm = itm["upitm"]._uint;
				n.upitmcnt = itm["upitmcnt"]._uint;
				need.needItm.Add(n);
			}
		}
		return need;
	}

	/// <summary>
	/// The books tab: a slot (bookSkill) for each of the player's books and the selected book's
	/// upgrade tip (PlayerSkillsIntro).
	/// </summary>
	public bookSkill bookTemplate;
	public PlayerSkillsIntro bookIntro;
	private uint selBook;

	/// <summary>
	/// The books tab's slots, one a book in the order the server sent them; a tap on one selects
	/// it. The selected book (the first at first) shows its tip.
	/// </summary>
	public void RefreshBooks()
	{
		System.Collections.Generic.List<skillbooks> books = GameDataManager.skillData.books;
		for (int i = 0; i < books.Count; i++)
		{
			bookSkill slot = Slot(bookTemplate, page3, "book" + books[i].bkid);
			uint bkid = books[i].bkid;
			UIEventListener.Get(slot.gameObject).onClick = go => SelectBook(bkid);
			slot.Setbook(books[i]);
		}
		if (selBook == 0 && books.Count > 0)
		{
			selBook = books[0].bkid;
		}
		SelectBook(selBook);
	}

	public void SelectBook(uint bkid)
	{
		selBook = bkid;
		System.Collections.Generic.List<skillbooks> books = GameDataManager.skillData.books;
		for (int i = 0; i < books.Count; i++)
		{
			Transform slot = page3.transform.Find("book" + books[i].bkid);
			if (slot != null)
			{
				slot.GetComponent<bookSkill>()._setBookSelectState(books[i].bkid == bkid);
			}
			if (books[i].bkid == bkid)
			{
				bookIntro.Setdata(books[i]);
			}
		}
	}

	/// <summary>
	/// The books tab's upgrade button: asks the server to raise the selected book one level (the
	/// server checks the level, skill exp, gold and item the tip shows).
	/// </summary>
	public void OnClickUpBook()
	{
		if (selBook == 0)
		{
			return;
		}
		c2s_book_up msg = new c2s_book_up();
		msg.bkid = selBook;
		NetworkManager.ClientHandle.Send(msg);
	}

	/// <summary>
	/// Tip of a skill row: the skill's text (skillDesc) at its level and at the next ("없음" where
	/// the config has no such level).
	/// </summary>
	public TipDatas getQiSkillTipData(skillsInfo data)
	{
		TipDatas tip = LevelTips(LoadConfigManager.svrSkillConfig.get_skill_conf((int)data.skid), data.sklvl, true);
		tip.curSkillTips = UIUtility.GetContentSkill(data, (int)data.sklvl);
		if (tip.nextSkillName != "없음")
		{
			tip.nextSkillTips = UIUtility.GetContentSkill(data, (int)data.sklvl + 1);
		}
		return tip;
	}

	/// <summary>
	/// Whether a book's tip shows its next level too.
	/// </summary>
	public bool getCurNeedShowBookSkill()
	{
		return true;
	}

	public TipDatas getSkillTipsData(skillbooks data, bool needShowNext)
	{
		Variant conf = LoadConfigManager.svrSkillConfig.get_book_conf((int)data.bkid);
		return LevelTips(conf, data.bk_lvl, needShowNext && getBookUpData(conf, data.bk_lvl) != null);
	}

	private TipDatas LevelTips(Variant conf, uint lvl, bool showNext)
	{
		TipDatas tip = new TipDatas();
		if (conf == null || !conf.ContainsKey("name"))
		{
			return tip;
		}
		tip.curSkillName = lvl + "레벨";
		tip.curSkillTips = conf["name"]._str;
		if (showNext && (!conf.ContainsKey("lv") || conf["lv"].Count > (int)lvl + 1))
		{
			tip.nextSkillName = (lvl + 1) + "레벨";
			tip.nextSkillTips = conf["name"]._str;
		}
		return tip;
	}
}
