using UnityEngine;

/// <summary>
/// The item tip (and the equipment tip): the slot, name and description of a bag item.
/// </summary>
public class UIToolTipBase : MonoBehaviour
{
	public GuiBagItem item;
	public UILabel labName;
	public UILabel labDesc;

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
		labName.text = bi.itemName;
		labDesc.text = SystemManager.database.GetLanguagePark("itemDesc", bi.info.tpid.ToString());
		gameObject.SetActive(true);
	}
}
