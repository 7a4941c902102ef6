using UnityEngine;

/// <summary>
/// Uses several of one bag item at once: the count starts at the whole stack and is typed in.
/// </summary>
public class UIToolBatchUseTip : MonoBehaviour
{
	public GuiBagItem item;
	public UILabel labName;
	public UIInput numInput;
	public GameObject sureBtn;

	private BagItem bagItem;

	void Awake()
	{
		UIEventListener.Get(sureBtn).onClick = delegate(GameObject go) { OnClickSure(); };
	}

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
		numInput.value = bi.info.cnt.ToString();
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Uses the typed count (at most the stack; nothing for a count below 1).
	/// </summary>
	public void OnClickSure()
	{
		int count;
		if (bagItem != null && int.TryParse(numInput.value, out count) && count > 0)
		{
			if (count > (int)bagItem.info.cnt)
			{
				count = (int)bagItem.info.cnt;
			}
			GameDataManager.itemData.UseItem((int)bagItem.info.tpid, count);
		}
		UIToolTipManager.Instance.SetToolTipsHide();
	}
}
