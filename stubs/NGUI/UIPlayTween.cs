// Stands in for NGUI's UIPlayTween: plays the tweens of one group on its target (and under it
// with includeChildren).
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	// Typed Object so the blank-prefab fill leaves it empty (empty means this object).
	[SerializeField] Object mTweenTarget;
	public int tweenGroup = 0;
	public bool includeChildren = false;
	public bool resetOnPlay = false;

	public GameObject tweenTarget { get { return mTweenTarget as GameObject; } set { mTweenTarget = value; } }

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; i++)
		{
			if (tweens[i].tweenGroup != tweenGroup) continue;
			if (resetOnPlay) tweens[i].ResetToBeginning();
			tweens[i].Play(forward);
		}
	}
}
