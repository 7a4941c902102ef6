// Stands in for NGUI's UIPopupList: a drop-down of items; setting value runs onChange with
// UIPopupList.current set (Set(value, false) selects it without them).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public bool isLocalized = false;
	public Font trueTypeFont;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	/// <summary>Selects value; onChange runs (on a change) only when notify is set.</summary>
	public void Set(string value, bool notify)
	{
		if (notify) this.value = value; else mSelectedItem = value;
	}
}
