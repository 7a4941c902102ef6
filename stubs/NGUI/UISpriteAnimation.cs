// Stands in for NGUI's UISpriteAnimation: plays the sprite frames named namePrefix... at
// framesPerSecond. The atlases hold no sprites here, so a pass is one frame long; each finished
// pass calls OnceDoneAction (this game's addition), and a pass without loop stops the animation.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] int mFPS = 30;
	[SerializeField] string mPrefix = "";
	public bool loop = true;
	public System.Action OnceDoneAction;

	bool mActive = true;
	float mDelta = 0f;

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public string namePrefix { get { return mPrefix; } set { mPrefix = value; } }

	void Update()
	{
		if (!mActive || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (!loop) mActive = false;
			if (OnceDoneAction != null) OnceDoneAction();
		}
	}

	// Collects the atlas sprites starting with namePrefix: none here, so the pass restarts.
	public void RebuildSpriteList() { mDelta = 0f; }

	public void Play() { mActive = true; }
	public void Pause() { mActive = false; }

	public void ResetToBeginning()
	{
		mActive = true;
		mDelta = 0f;
	}
}
