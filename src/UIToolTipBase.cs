using UnityEngine;

/// <summary>
/// The item tip (and the equipment tip): the slot and the name (in its quality's colour) of a
/// bag item.
/// </summary>
public class UIToolTipBase : MonoBehaviour
{
	public GuiBagItem item;
	public UILabel labName;

	/// <summary>
	/// The item shown now (null when hidden).
	/// </summary>
	public BagItem bagItem;

	public void Show(BagItem bi, bool isShow)
	{
		bagItem = isShow ? bi : null;
		if (bagItem == null)
		{
			gameObject.SetActive(false);
			return;
		}
		item.SetValue(bi);
		labName.text = UIUtility.GetItemColorbyQual((int)bi.info.qual, false) + bi.itemName;
		gameObject.SetActive(true);
	}
}
