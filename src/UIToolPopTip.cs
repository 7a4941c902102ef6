using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pop-up message in the middle of the screen (text, money gained, item gained, lottery
/// results). It fades out a few seconds after the last message.
/// </summary>
public class UIToolPopTip : MonoBehaviour
{
	public UILabel labMsg;

	/// <summary>
	/// Seconds a message stays up.
	/// </summary>
	public float showTime = 2f;

	private float hideAt;

	public void Show(string msg)
	{
		labMsg.text = msg;
		hideAt = Time.time + showTime;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Money or experience gained: TipsType 1 to 4 (4 experience); the text holds the amount
	/// with its sign and glyph ("+e150").
	/// </summary>
	public void ShowMoney(string msg, int tipsType, bool isMon)
	{
		Show(msg);
	}

	public void ShowItem(string name, int count, int qual)
	{
		Show(UIUtility.GetItemColorbyQual(qual, false) + name + "[-] x" + count);
	}

	/// <summary>
	/// The lottery draws just made: how many came out.
	/// </summary>
	public void ShowlotteryItem(List<lotterylogsC> items)
	{
		Show("x" + items.Count);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Called every frame by the tip manager: hides the message once its time is up.
	/// </summary>
	public void UpdateTime()
	{
		if (gameObject.activeSelf && Time.time >= hideAt)
		{
			Hide();
		}
	}
}
