// The tip layer's prefab (UIToolTipManager): the skill-use tip's first pooled tip; the back key's
// question boxes (exit_control), hidden until asked.
using System.Runtime.CompilerServices;
using UnityEngine;

static class TipViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<UIToolTipManager>(t => t.ToolSkillUseTip.skillusetipGameobjectPrefab.AddComponent<UISkillUseSingleTip>());
		PrefabRegistry.Register<exit_control>(e => { e.toolbox.gameObject.SetActive(false); e.ToolBoxTips.gameObject.SetActive(false); });
	}
}
