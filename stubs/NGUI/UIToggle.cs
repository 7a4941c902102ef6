// Stands in for NGUI's UIToggle: a checkbox or tab; a click flips it, at most one toggle of a
// group is on, and onChange runs with UIToggle.current set on every change (and at Start).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group = 0;
	public bool startsActive = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	public bool value { get { return mStarted ? mIsActive : startsActive; } set { Set(value); } }

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	// A click on the toggle that is on in its group leaves it on.
	void OnClick()
	{
		if (enabled && (group == 0 || !value || optionCanBeNone)) value = !value;
	}

	public void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			for (int i = 0; i < list.Count; i++)
			{
				UIToggle t = list[i];
				if (t != this && t.group == group) t.Set(false);
			}
		}
		mIsActive = state;
		UIToggle prev = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = prev;
	}
}
