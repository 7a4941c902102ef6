using UnityEngine;

/// <summary>
/// Where a bag item can be had (the "origin" tip of the item tips).
/// </summary>
public class ItemOrigion : MonoBehaviour
{
	public GuiBagItem item;
	public UILabel labName;
	public UILabel labOrigin;

	public void SetOriData(BagItem bi, bool isShow)
	{
		if (!isShow || bi == null)
		{
			gameObject.SetActive(false);
			return;
		}
		item.SetValue(bi);
		labName.text = bi.itemName;
		labOrigin.text = SystemManager.database.GetLanguagePark("itemOrigin", bi.info.tpid.ToString());
		gameObject.SetActive(true);
	}
}
