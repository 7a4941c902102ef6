using System;
using UnityEngine;

/// <summary>
/// The check/update overlay of the login scene: a progress bar (steps of the config check or
/// bytes of a download), a line of text, the "checking" object, and a box for questions and
/// network errors. UpdateStepDelay moves the bar smoothly; when it reaches the end,
/// delayUpdateCompleteAction runs (once).
/// </summary>
public class LoadTips : MonoBehaviour
{
	public static LoadTips instance;

	/// <summary>
	/// Run once when a delayed step reaches its last step.
	/// </summary>
	public static Action delayUpdateCompleteAction;

	public GameObject checkobj;
	public UISlider progress;
	public UILabel tips;
	public UIToolBoxTip box;

	/// <summary>
	/// Bar fill a second while moving towards a delayed step.
	/// </summary>
	public float speed = 1f;

	private float target = -1f;

	void Awake()
	{
		instance = this;
		box.gameObject.SetActive(false);
	}

	/// <summary>
	/// The login scene opens on the config check; the login form shows once it is done.
	/// </summary>
	void Start()
	{
		LoadConfigManager.Instance.CheckVersion();
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void SetTips(string msg)
	{
		tips.text = msg;
	}

	/// <summary>
	/// Sets the bar to cur of need at once (files copied, bytes downloaded).
	/// </summary>
	public void UpdateStep(int cur, int need, bool showNum = false)
	{
		target = -1f;
		progress.value = need > 0 ? Mathf.Clamp01((float)cur / need) : 1f;
	}

	/// <summary>
	/// Moves the bar to step of steps over the next frames.
	/// </summary>
	public void UpdateStepDelay(int step, int steps)
	{
		target = steps > 0 ? Mathf.Clamp01((float)step / steps) : 1f;
	}

	void Update()
	{
		if (target < 0f)
		{
			return;
		}
		progress.value = Mathf.Min(target, progress.value + speed * Time.deltaTime);
		if (progress.value >= target)
		{
			bool end = target >= 1f;
			target = -1f;
			if (end && delayUpdateCompleteAction != null)
			{
				Action act = delayUpdateCompleteAction;
				delayUpdateCompleteAction = null;
				act();
			}
		}
	}

	public void ShowTips(string title, string content, string okName, Action onOk, string cancelName, Action onCancel)
	{
		box.Show(title, content, okName, onOk, cancelName, onCancel);
	}

	/// <summary>
	/// A network problem: the message shows in the tips line (the caller retries by itself).
	/// </summary>
	public void ShowNetError(string msg)
	{
		tips.text = msg;
	}
}
