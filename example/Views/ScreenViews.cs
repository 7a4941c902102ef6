// The screens' prefabs (issue 10's check: each screen GUIManager registers opens and closes):
// the tables that lay out their rows and the toggles of their row templates, as their code
// finds them.
using System.Runtime.CompilerServices;
using UnityEngine;

static class ScreenViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<FriendPanel>(p => p.listParent.AddComponent<UITable>());
		PrefabRegistry.Register<mailPanel>(p =>
		{
			p.mailParant.AddComponent<UITable>();
			p.tmail.gameObject.AddComponent<UIToggle>();
		});
		PrefabRegistry.Register<mapPanel>(p =>
		{
			p.lineparent.AddComponent<UITable>();
			p.ChoselineParent.AddComponent<UITable>();
			p.template_chose.gameObject.AddComponent<UIToggle>();
			p.linetemplate.gameObject.AddComponent<UIToggle>();
		});
		PrefabRegistry.Register<pad_system>(p =>
		{
			p.ChoselineParent.AddComponent<UITable>();
			p.template_chose.gameObject.AddComponent<UIToggle>();
		});
	}
}
