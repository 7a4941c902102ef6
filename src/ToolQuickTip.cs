using UnityEngine;

/// <summary>
/// A short notice at the screen's edge that hides itself after its time (Show(null, 0) hides it).
/// </summary>
public class ToolQuickTip : MonoBehaviour
{
	public UILabel labMsg;

	private float hideAt;

	public void Show(string msg, float time)
	{
		if (string.IsNullOrEmpty(msg) || time <= 0f)
		{
			gameObject.SetActive(false);
			return;
		}
		labMsg.text = msg;
		hideAt = Time.time + time;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Called every frame by the tip manager.
	/// </summary>
	public void UpdateState()
	{
		if (gameObject.activeSelf && Time.time >= hideAt)
		{
			gameObject.SetActive(false);
		}
	}
}
