using UnityEngine;

/// <summary>
/// The smithy, opened on a tab (0 strengthen, 1 ..., 5 ...), from the links of item tips.
/// </summary>
public class ForgePanel : PadBase
{
	public UIToggle[] tabs = new UIToggle[0];

	public override void ShowPad(bool isShow, int index)
	{
		ShowPad(isShow);
		for (int i = 0; i < tabs.Length; i++)
		{
			tabs[i].Set(i == index);
		}
	}
}
