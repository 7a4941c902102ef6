using UnityEngine;

/// <summary>
/// The tip of a cloak skill: its name, description and whether it is active yet.
/// </summary>
public class CloakTips : MonoBehaviour
{
	public static CloakTips Instance;

	public GuiBagItem item;
	public UILabel labName;
	public UILabel labDesc;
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
		labDesc.text = SystemManager.database.GetLanguagePark("itemDesc", bi.info.tpid.ToString());
		labState.text = SystemManager.database.GetLanguagePark("cloak", isActive ? "active" : "inactive");
		gameObject.SetActive(true);
	}
}
