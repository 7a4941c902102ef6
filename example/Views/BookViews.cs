// The inspector values of the skill screen's books tab (the host's part, as the scenes are): the
// books' slot template, the upgrade tip on the tab's page with its item plus and skill exp buy
// buttons (and the colliders its texts have), the upgrade button and the tab's toggle.
using UnityEngine;

static class BookViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<SkillPanel>(p =>
		{
			p.bookTemplate.gameObject.SetActive(false);
			PlayerSkillsIntro intro = p.bookIntro;
			intro.transform.parent = p.page3.transform;
			intro.curintro.gameObject.AddComponent<BoxCollider>();
			intro.nextintro.gameObject.AddComponent<BoxCollider>();
			Program.Button(intro.jiahao, new EventDelegate(intro, "OnClickBuySkillitem"));
			Program.Button(Program.Child(intro.gameObject, "btn_buyexp"), new EventDelegate(intro, "OnClickBuyEXE"));
			Program.Button(Program.Child(p.page3, "btn_upbook"), new EventDelegate(p, "OnClickUpBook"));
			Program.Button(p.LeftTog3.gameObject, new EventDelegate(p, "showTog3"));
		});
	}
}
