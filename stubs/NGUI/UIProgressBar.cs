// Stands in for NGUI's UIProgressBar: a 0..1 value; onChange runs on each change, and once as the
// bar starts (with the value it was given before), with UIProgressBar.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			Notify();
		}
	}

	// The listeners show the value the bar starts with (a label beside a slider reads it at the first open).
	protected void Start()
	{
		Notify();
	}

	void Notify()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}

	// Redraws the bar; nothing is drawn here.
	public void ForceUpdate() { }
}
