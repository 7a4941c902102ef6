using UnityEngine;

/// <summary>
/// The tip of a square of the dice board.
/// </summary>
public class RichManTip : MonoBehaviour
{
	public UILabel labTips;

	public void ShowRichManTip(string tips)
	{
		labTips.text = tips;
		gameObject.SetActive(true);
	}

	public void CloseTip()
	{
		gameObject.SetActive(false);
	}
}
