using UnityEngine;

/// <summary>
/// Shows how many of a bound bag item an unbind covers.
/// </summary>
public class UIToolBatchUnbindTip : MonoBehaviour
{
	public GuiBagItem item;
	public UILabel labName;
	public UILabel labNum;

	public void Show(BagItem bi, bool isShow, int itemnum)
	{
		if (!isShow || bi == null)
		{
			gameObject.SetActive(false);
			return;
		}
		item.SetValue(bi);
		labName.text = bi.itemName;
		labNum.text = itemnum.ToString();
		gameObject.SetActive(true);
	}
}
