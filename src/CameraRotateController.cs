using UnityEngine;

/// <summary>
/// Turns the camera to follow the player through a wing flight: Height is how far the flight
/// rises; StartRotateToFollow swings the camera round to the flight over a time, and
/// EndRotateToFollow swings it back for the landing.
/// </summary>
public class CameraRotateController : MonoBehaviour
{
	public static CameraRotateController Instance;

	public float Height = 8f;
	/// <summary>How far (0..1) the camera has swung to the flight view.</summary>
	public float followRatio;

	private float _from;
	private float _to;
	private float _start;
	private float _time;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void StartRotateToFollow(float time)
	{
		Swing(1f, time);
	}

	public void EndRotateToFollow(float time)
	{
		Swing(0f, time);
	}

	private void Swing(float to, float time)
	{
		_from = followRatio;
		_to = to;
		_start = Time.time;
		_time = time;
		if (time <= 0f)
		{
			followRatio = to;
		}
	}

	void Update()
	{
		if (followRatio != _to && _time > 0f)
		{
			followRatio = Mathf.Lerp(_from, _to, (Time.time - _start) / _time);
		}
	}
}
