// The tip layer's prefab (UIToolTipManager): the skill-use tip's first pooled tip.
using System.Runtime.CompilerServices;
using UnityEngine;

static class TipViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<UIToolTipManager>(t => t.ToolSkillUseTip.skillusetipGameobjectPrefab.AddComponent<UISkillUseSingleTip>());
	}
}
