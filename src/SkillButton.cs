using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill button of the main screen: a press (the OnClick message of a click) runs the listeners
/// of OnBtnPressed.
/// </summary>
public class SkillButton : MonoBehaviour
{
	/// <summary>The listeners of a press, run in the order they were added.</summary>
	public class PressEvent
	{
		private List<Action> listeners = new List<Action>();

		public void AddListener(Action call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(Action call)
		{
			listeners.Remove(call);
		}

		public void Invoke()
		{
			// A listener may remove itself while running, so a copy is walked.
			List<Action> calls = new List<Action>(listeners);
			for (int i = 0; i < calls.Count; i++)
			{
				calls[i]();
			}
		}
	}

	public PressEvent OnBtnPressed = new PressEvent();

	void OnClick()
	{
		OnBtnPressed.Invoke();
	}
}
