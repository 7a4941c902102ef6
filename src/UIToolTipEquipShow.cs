using UnityEngine;

/// <summary>
/// The equipment comparison shown beside an equipment tip; closes with the other tips.
/// </summary>
public class UIToolTipEquipShow : MonoBehaviour
{
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
