// Stands in for Unity's MonoBehaviour: a script component whose life-cycle methods the player loop
// calls by reflection, with coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Coroutines, Invoke and their stop and cancel calls all hand this behaviour to PlayerLoop;
	/// the string form of StartCoroutine finds the method by name, passes value only when one is
	/// given, and logs an error and returns null when no method is found.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, running, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = m.GetParameters().Length == 0 ? m.Invoke(this, null) : m.Invoke(this, new object[] { value });
			return StartCoroutine((IEnumerator)r);
		}
		public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { PlayerLoop.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
	}

	// Stands in for Unity's yield instructions: what a coroutine may wait on.
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal System.Collections.Generic.List<IEnumerator> stack = new System.Collections.Generic.List<IEnumerator>();
		internal bool done;
		internal int frame;
		internal float waitUntil;
		internal bool atEndOfFrame;
		internal object waitingOn;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
}
