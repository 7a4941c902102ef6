using System;
using UnityEngine;

/// <summary>
/// The map camera behind the player: its angles (CameraAngle, y is the yaw the joystick turns by)
/// and distance, timed view changes (a jump's wide view) and their way back, and the scene draw
/// distance.
/// </summary>
public class CameraController : MonoBehaviour
{
	public static CameraController Instance;

	/// <summary>Pitch (x) and yaw (y) of the camera, in degrees.</summary>
	public Vector3 CameraAngle = new Vector3(40f, 45f, 0f);
	public float distance = 12f;
	/// <summary>Scene draw distance as a share (0..1) of the farthest.</summary>
	public float sceneDraw = 1f;
	public bool flashOn;

	private Vector3 _defaultAngle;
	private float _defaultDistance;
	private Vector3 _fromAngle;
	private float _fromDistance;
	private Vector3 _toAngle;
	private float _toDistance;
	private float _changeStart;
	private float _changeTime;
	private Action _onChanged;
	private bool _changing;

	void Awake()
	{
		Instance = this;
		_defaultAngle = CameraAngle;
		_defaultDistance = distance;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>Puts the camera at its place behind the player at once.</summary>
	public void InitialCamerapos()
	{
		_changing = false;
		CameraAngle = _defaultAngle;
		distance = _defaultDistance;
		Follow();
	}

	/// <summary>
	/// Moves the view over time seconds to the pitch angleX, yaw angleY and distance dis; -100
	/// keeps that value. onDone runs at the end. keepBack keeps the view until ChangeCameraViewBack.
	/// </summary>
	public void ChangeCameraView(float angleX, float angleY, float dis, float time, Action onDone, bool keepBack)
	{
		_fromAngle = CameraAngle;
		_fromDistance = distance;
		_toAngle = new Vector3(angleX == -100f ? CameraAngle.x : angleX, angleY == -100f ? CameraAngle.y : angleY, CameraAngle.z);
		_toDistance = dis == -100f ? distance : dis;
		StartChange(time, onDone);
	}

	/// <summary>Moves the view back to the default one.</summary>
	public void ChangeCameraViewBack()
	{
		_fromAngle = CameraAngle;
		_fromDistance = distance;
		_toAngle = _defaultAngle;
		_toDistance = _defaultDistance;
		StartChange(0.2f, null);
	}

	/// <summary>Back from a boss lock-on view to the default view at once (on a map change).</summary>
	public void ChangeLockSightBackInnoTime()
	{
		_changing = false;
		CameraAngle = _defaultAngle;
		distance = _defaultDistance;
	}

	public void CloseFlashEffect()
	{
		flashOn = false;
	}

	/// <summary>Sets the scene draw distance from the settings slider (0..1).</summary>
	public void CameraSceneDraw(float value)
	{
		sceneDraw = Mathf.Clamp01(value);
	}

	private void StartChange(float time, Action onDone)
	{
		_onChanged = onDone;
		_changeStart = Time.time;
		_changeTime = time;
		_changing = true;
		if (time <= 0f)
		{
			EndChange();
		}
	}

	private void EndChange()
	{
		CameraAngle = _toAngle;
		distance = _toDistance;
		_changing = false;
		if (_onChanged != null)
		{
			Action a = _onChanged;
			_onChanged = null;
			a();
		}
	}

	void LateUpdate()
	{
		if (_changing)
		{
			float t = (Time.time - _changeStart) / _changeTime;
			if (t >= 1f)
			{
				EndChange();
			}
			else
			{
				CameraAngle = Vector3.Lerp(_fromAngle, _toAngle, t);
				distance = Mathf.Lerp(_fromDistance, _toDistance, t);
			}
		}
		Follow();
	}

	/// <summary>Places the camera distance away from the player along its angles, looking at him.</summary>
	private void Follow()
	{
		if (PlayController.Instance == null || PlayController.Instance.CacheTrans == null)
		{
			return;
		}
		Vector3 target = PlayController.Instance.CacheTrans.position;
		Quaternion rot = Quaternion.Euler(CameraAngle.x, CameraAngle.y, 0f);
		transform.position = target - rot * Vector3.forward * distance;
		transform.rotation = rot;
	}
}
