using UnityEngine;

/// <summary>
/// The tip of a cloak skill: its name and whether it is switched on ("장착") or still locked
/// ("미개방"), as the outfit list marks its entries.
/// </summary>
public class CloakTips : MonoBehaviour
{
	public static CloakTips Instance;

	public GuiBagItem item;
	public UILabel labName;
	public UILabel labState;

	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	public void Show(BagItem bi, bool isShow, bool isActive)
	{
		if (!isShow || bi == null)
		{
			gameObject.SetActive(false);
			return;
		}
		item.SetValue(bi);
		labName.text = bi.itemName;
		labState.text = isActive ? "[00ff00]장착" : "[9ca6b1]미개방";
		gameObject.SetActive(true);
	}
}
