// The inspector values of the skill, bag-item and tip prefabs of issue 20 (the host's part, as the
// scenes are): the main screen's buttons that belong to its Lua part (not written) and the screens'
// close buttons.
using UnityEngine;

static class ItemsViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(m =>
		{
			// The head's skill icon opens the skill screen on its skills tab.
			Program.Button(Program.Child(m.gameObject, "btn_skill"), new EventDelegate(() => GUIManager.SkillPanel.ShowPad(true, 1)));
		});
		PrefabRegistry.Register<SkillPanel>(p => Program.Button(Program.Child(p.gameObject, "btn_close"), new EventDelegate(() => p.ShowPad(false))));
	}
}
