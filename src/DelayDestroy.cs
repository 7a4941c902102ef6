using UnityEngine;

/// <summary>Destroys its object delayTime seconds after it is enabled (afterimages).</summary>
public class DelayDestroy : MonoBehaviour
{
	public float delayTime = 1f;

	void OnEnable()
	{
		CancelInvoke("DestroySelf");
		Invoke("DestroySelf", delayTime);
	}

	void DestroySelf()
	{
		Destroy(gameObject);
	}
}
