// Stands in for NGUI's TweenAlpha: fades the widget or panel on the object (or under it).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect rect
	{
		get
		{
			UIRect r = GetComponent<UIRect>();
			return r != null ? r : GetComponentInChildren<UIRect>();
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect r = rect;
		if (r != null) r.alpha = from * (1f - factor) + to * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		UIRect r = comp.rect;
		comp.from = r != null ? r.alpha : 1f;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
