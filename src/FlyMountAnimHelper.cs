using UnityEngine;

/// <summary>
/// The flying dragon of the dragon-flight missions ("feixinglong"): its animator, the seat the
/// player is carried on (horse), its camera and the effects of the idle, out (1) and back (2)
/// flights. The end events of the two flight clips call onFly1End/onFly2End.
/// </summary>
public class FlyMountAnimHelper : MonoBehaviour
{
	public Animator mAnimator;
	public Transform horse;
	public GameObject flyCamera;
	public GameObject[] idleEff;
	public GameObject[] fly1Eff;
	public GameObject[] fly2Eff;

	void onFly1End()
	{
		FlyEnd();
	}

	void onFly2End()
	{
		FlyEnd();
	}

	private void FlyEnd()
	{
		if (PlayController.Instance != null)
		{
			PlayController.Instance.mountFlyEnd();
		}
	}
}
