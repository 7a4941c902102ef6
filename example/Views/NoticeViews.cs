// The inspector values of the item notices' prefabs (the host's part, as the scenes are): the corner
// notice's count buttons for a batch use; the trial pages and the first skill-use tip start hidden
// (the code shows each).
using UnityEngine;

static class NoticeViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<UIExperienceTip>(p =>
		{
			foreach (GameObject page in new GameObject[] { p.ExperiencetigerPage, p.BuffOverPage, p.BuyTigerPage, p.ExperienceCloakPage, p.ExperiencePandaPage })
				page.SetActive(false);
		});
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			// The skill-use tips' first pooled tip starts hidden.
			t.ToolSkillUseTip.skillusetipGameobjectPrefab.SetActive(false);
			UIToolRightBottonTip tip = t.ToolRightBottonTip;
			Program.Button(Program.Child(tip.chouseNum, "btn_plus"), new EventDelegate(tip, "OnClickPlus"));
			Program.Button(Program.Child(tip.chouseNum, "btn_minus"), new EventDelegate(tip, "OnClickMinus"));
		});
	}
}
