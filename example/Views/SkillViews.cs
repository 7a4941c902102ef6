// The skill screen's prefab values beyond its skill rows (the host's part, as the scenes are): the
// left tabs (skills, qigong, cloak skills), the skills tab's active skill slot (its click opens the
// skill tip) and its two cloak-skill labels (first-charge and CROWN rewards), the skill info panel (hidden until a skill is chosen), the qigong tab's tier
// row (three skill cells with their plus; an icon shows its cell in the info panel), and the cloak tab's two slots (skills 801 and 802) with
// the tip they open, the first slot's first-charge label and the second's greyed preview.
using UnityEngine;

static class SkillViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<SkillPanel>(p =>
		{
			Tab(p.LeftTog1, new EventDelegate(() => p.ShowPad(true, 1)));
			Tab(p.LeftTog2, new EventDelegate(p, "showTog2"));
			Tab(p.LeftTog4, new EventDelegate(() => p.OpenShowPad(true, 4)));
			actskillprefab act = p.actTemplate;
			Program.Button(act.SkillSpite.gameObject, new EventDelegate(act, "OnClickSkill"));
			act.gameObject.SetActive(false);
			p._skillprefabpanel.gameObject.SetActive(false);
			skillprefab[] cells = { p.qiTemplate.template1, p.qiTemplate.template2, p.qiTemplate.template3 };
			foreach (skillprefab cell in cells)
			{
				Program.Button(cell.Mlus, new EventDelegate(cell, "OnClickMlus"));
				Program.Button(cell.SkillSpite.gameObject, new EventDelegate(cell, "ShowSkillInfo"));
			}
			p.qiTemplate.gameObject.SetActive(false);
			CloakLock(p, 801, "첫충전 보상");
			CloakLock(p, 802, "CROWN 보상");
			skillCloakprefab first = CloakSlot(p, 801);
			SkLabelView income = Program.Child(first.gameObject, "income").AddComponent<SkLabelView>();
			income.labInCome.text = "首充赠送";
			income.tipPanel.SetActive(false);
			Program.Button(income.labInCome.gameObject, new EventDelegate(income, "OnClickTip"));
			Program.Button(Program.Child(income.tipPanel, "btn_close"), new EventDelegate(income, "OnCloseTipPanel"));
			Program.Child(CloakSlot(p, 802).gameObject, "preview").AddComponent<setgrey>();
			CloakTips tips = p.cloakTips;
			Program.Button(Program.Child(tips.gameObject, "btn_close"), new EventDelegate(() => tips.Show(null, false, false)));
		});
		// The skill tip shows its text (the prefab's _isShow); a click on the tips' background closes
		// them (UIToolTipManager.OnClick, "bg add this function").
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			t.ToolTipSkill._isShow = true;
			Program.Button(t.bg, new EventDelegate(t, "OnClick"));
		});
	}

	static void Tab(UIToggle tab, EventDelegate open)
	{
		tab.group = 21;
		tab.onChange.Add(new EventDelegate(() =>
		{
			if (UIToggle.current.value)
				open.Execute();
		}));
	}

	static void CloakLock(SkillPanel p, uint id, string reward)
	{
		skillPiFengStr slot = Program.Child(p.page1, "pifeng" + id).AddComponent<skillPiFengStr>();
		slot.lockImg.AddComponent<UISprite>();
		slot.lockLab.text = reward;
		slot.TipPanel.SetActive(false);
		Program.Button(slot.lockLab.gameObject, new EventDelegate(slot, "OnClickPanel"));
		Program.Button(Program.Child(slot.TipPanel, "btn_close"), new EventDelegate(slot, "OnClosePanel"));
	}

	static skillCloakprefab CloakSlot(SkillPanel p, uint id)
	{
		skillCloakprefab slot = Program.Child(p.page4, "cloak" + id).AddComponent<skillCloakprefab>();
		slot.id = id;
		Program.Button(slot.SkillSpite.gameObject, new EventDelegate(slot, "OnClickSkill"));
		return slot;
	}
}
