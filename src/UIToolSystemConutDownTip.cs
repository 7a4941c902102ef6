/*
 * Shows a message with one button whose label counts down in whole seconds; when the time runs
 * out, Update presses the button itself. OnClickSure hides the box and clears the stored action
 * before running it, so a second press or the timer does nothing more.
 */
using System;
using UnityEngine;

/// <summary>
/// A system box with one button that presses itself when its countdown runs out.
/// </summary>
public class UIToolSystemConutDownTip : MonoBehaviour
{
	public UILabel labDesc;
	public UILabel sureLabel;
	public GameObject sureBtn;

	private Action actionOnSure;
	private string sureText;
	private float endTime;

	void Awake()
	{
		UIEventListener.Get(sureBtn).onClick = delegate(GameObject go) { OnClickSure(); };
	}

	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
	}

	public void Show(string desc, Action sure, string surelabel, float time)
	{
		labDesc.text = desc;
		sureText = surelabel;
		actionOnSure = sure;
		endTime = Time.time + time;
		// CeilToInt rounds the remaining time up, so 2.3 seconds shows 3, and the label reads 1
		// until the final second ends.
		sureLabel.text = sureText + "(" + Mathf.CeilToInt(time) + ")";
		gameObject.SetActive(true);
	}

	void Update()
	{
		float left = endTime - Time.time;
		if (left <= 0f)
		{
			OnClickSure();
			return;
		}
		sureLabel.text = sureText + "(" + Mathf.CeilToInt(left) + ")";
	}

	public void OnClickSure()
	{
		gameObject.SetActive(false);
		Action act = actionOnSure;
		actionOnSure = null;
		if (act != null)
		{
			act();
		}
	}
}
