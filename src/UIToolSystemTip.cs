/*
 * Holds up to two callbacks for a confirm box: Show sets the texts and callbacks and opens it, and
 * Awake routes the button clicks. Each click hides the box, clears the matching callback, then
 * runs it.
 */
using System;
using UnityEngine;

/// <summary>
/// The system confirm box: a text with sure and cancel buttons, each running its callback.
/// </summary>
public class UIToolSystemTip : MonoBehaviour
{
	public UILabel labDesc;
	public UILabel sureLabel;
	public UILabel cancelLabel;
	public GameObject sureBtn;
	public GameObject cancelBtn;

	private Action actionOnSure;
	private Action actionOnCancel;

	void Awake()
	{
		UIEventListener.Get(sureBtn).onClick = delegate(GameObject go) { OnClickSure(); };
		UIEventListener.Get(cancelBtn).onClick = delegate(GameObject go) { OnClickCancel(); };
	}

	/// <summary>
	/// Shows or hides the box without touching the texts or stored callbacks.
	/// </summary>
	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
	}

	public void Show(string desc, Action sure, Action cancel, string surelabel, string cancellabel)
	{
		labDesc.text = desc;
		sureLabel.text = surelabel;
		cancelLabel.text = cancellabel;
		actionOnSure = sure;
		actionOnCancel = cancel;
		gameObject.SetActive(true);
	}

	public void OnClickSure()
	{
		gameObject.SetActive(false);
		Action act = actionOnSure;
		// Cleared before running, so a repeat click runs nothing, and a callback that calls Show
		// again keeps its new callback.
		actionOnSure = null;
		if (act != null)
		{
			act();
		}
	}

	public void OnClickCancel()
	{
		gameObject.SetActive(false);
		Action act = actionOnCancel;
		actionOnCancel = null;
		if (act != null)
		{
			act();
		}
	}
}
