using UnityEngine;

/// <summary>
/// The mission screen, opened on a tab (1 main, 2 branch, ...).
/// </summary>
public class TaskPanel : PadBase
{
	public UIToggle[] tabs = new UIToggle[0];

	public override void ShowPad(bool isShow, int index)
	{
		ShowPad(isShow);
		for (int i = 0; i < tabs.Length; i++)
		{
			tabs[i].Set(i + 1 == index);
		}
	}
}
