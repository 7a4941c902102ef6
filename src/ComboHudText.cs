using UnityEngine;

/// <summary>The combo counter over the player: the number of hits in a row, drawn with the
/// head-word bitmap font.</summary>
public class ComboHudText : MonoBehaviour
{
	public UIFont bitmapFont;
	public UILabel comboLabel;
	public int comboCount;

	/// <summary>Shows num hits in a row; 0 hides the counter.</summary>
	public void ShowAttackCombo(int num)
	{
		comboCount = num;
		if (comboLabel != null)
		{
			comboLabel.text = num > 0 ? num.ToString() : string.Empty;
			comboLabel.gameObject.SetActive(num > 0);
		}
	}
}
