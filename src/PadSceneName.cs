using System.Collections;
using UnityEngine;

/// <summary>
/// The map name shown for a few seconds on entering a map (over the HUD, not a screen).
/// </summary>
public class PadSceneName : PadBase
{
	public UILabel sceneName;

	public PadSceneName()
	{
		isOne = false;
	}

	public void ShowSceneName(string name, float seconds)
	{
		sceneName.text = name;
		ShowPad(true);
		StopAllCoroutines();
		StartCoroutine(HideAfter(seconds));
	}

	private IEnumerator HideAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		ShowPad(false);
	}
}
