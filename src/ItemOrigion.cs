using UnityEngine;

/// <summary>
/// The "origin" tip of the item tips: the item it is about (where to get it is the screens'
/// links).
/// </summary>
public class ItemOrigion : MonoBehaviour
{
	public GuiBagItem item;
	public UILabel labName;

	public void SetOriData(BagItem bi, bool isShow)
	{
		if (!isShow || bi == null)
		{
			gameObject.SetActive(false);
			return;
		}
		item.SetValue(bi);
		labName.text = bi.itemName;
		gameObject.SetActive(true);
	}
}
