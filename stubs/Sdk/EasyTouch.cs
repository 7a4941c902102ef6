// Stands in for the EasyTouch / ETCJoystick input add-on. There is no touch screen here: the player
// loop (or a test) moves the stick with Move and lets go with PointUp, and raises the UI-touch
// events with EasyTouch.TouchUI; the listeners the game adds run as they would on a device.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Gesture
{
}

public static class EasyTouch
{
	public delegate void TouchHandler(Gesture gesture);

	public static event TouchHandler On_OverUIElement;
	public static event TouchHandler On_UIElementTouchUp;

	// A touch over a UI element (down = true), or its release (down = false).
	public static void TouchUI(bool down)
	{
		TouchHandler handler = down ? On_OverUIElement : On_UIElementTouchUp;
		if (handler != null)
			handler(new Gesture());
	}
}

public class ETCJoystick : MonoBehaviour
{
	public class StickEvent
	{
		List<Action> listeners = new List<Action>();
		public void AddListener(Action a) { listeners.Add(a); }
		public void RemoveListener(Action a) { listeners.Remove(a); }
		public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
	}

	public class MoveEvent
	{
		List<Action<Vector2>> listeners = new List<Action<Vector2>>();
		public void AddListener(Action<Vector2> a) { listeners.Add(a); }
		public void RemoveListener(Action<Vector2> a) { listeners.Remove(a); }
		public void Invoke(Vector2 v) { foreach (Action<Vector2> a in listeners.ToArray()) a(v); }
	}

	public static ETCJoystick Instance;

	public bool activated = true;
	public StickEvent onTouchStart = new StickEvent();
	public StickEvent onMoveStart = new StickEvent();
	public MoveEvent onMove = new MoveEvent();
	public StickEvent onMoveEnd = new StickEvent();
	public StickEvent onTouchUp = new StickEvent();

	bool touched;
	bool moving;

	void Awake()
	{
		Instance = this;
	}

	// Pushes the stick in a direction (x, y in -1..1); ignored while the stick is switched off.
	public void Move(Vector2 axis)
	{
		if (!activated)
			return;
		if (!touched)
		{
			touched = true;
			onTouchStart.Invoke();
		}
		if (!moving)
		{
			moving = true;
			onMoveStart.Invoke();
		}
		onMove.Invoke(axis);
	}

	// Lets go of the stick.
	public void PointUp()
	{
		if (moving)
		{
			moving = false;
			onMoveEnd.Invoke();
		}
		if (touched)
		{
			touched = false;
			onTouchUp.Invoke();
		}
	}
}
