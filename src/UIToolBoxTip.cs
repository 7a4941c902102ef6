/*
 * Shows a two-button box whose callbacks are stored by Show and fired once by the click handlers
 * wired in Awake. Close hides the box and clears both callbacks before running the chosen one.
 * That order lets a callback call Show again without its new callbacks being wiped.
 */
using System;
using UnityEngine;

/// <summary>
/// A box with a title, a text and OK/cancel buttons (the exit question, SDK notices).
/// </summary>
public class UIToolBoxTip : MonoBehaviour
{
	public UILabel labTitle;
	public UILabel labContents;
	public UILabel okLabel;
	public UILabel cancelLabel;
	public GameObject okBtn;
	public GameObject cancelBtn;

	private Action onOk;
	private Action onCancel;

	void Awake()
	{
		UIEventListener.Get(okBtn).onClick = delegate(GameObject go) { Close(onOk); };
		UIEventListener.Get(cancelBtn).onClick = delegate(GameObject go) { Close(onCancel); };
	}

	public void Show(string title, string contents, Action onClickOk, Action onClickCancel)
	{
		// This overload supplies fixed default texts for the two buttons.
		Show(title, contents, "확인", onClickOk, "취소", onClickCancel);
	}

	public void Show(string title, string contents, string okButtonName, Action onClickOk, string cancelButtonName, Action onClickCancel)
	{
		labTitle.text = title;
		labContents.text = contents;
		okLabel.text = okButtonName;
		cancelLabel.text = cancelButtonName;
		onOk = onClickOk;
		onCancel = onClickCancel;
		gameObject.SetActive(true);
	}

	private void Close(Action act)
	{
		gameObject.SetActive(false);
		onOk = null;
		onCancel = null;
		if (act != null)
		{
			act();
		}
	}
}
