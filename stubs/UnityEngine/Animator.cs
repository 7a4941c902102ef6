// Stands in for Unity's animation (Animator, its state infos, controllers, clips and events, and the
// legacy Animation): the Animator keeps its parameters and the state last played; no clip is sampled.
// An Animation plays its clip as its object shows and sends the clip's events to its object's scripts
// as the clip's time reaches theirs.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		int state;
		float stateStart;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public float speed { get; set; } = 1f;
		public bool isInitialized { get { return gameObject != null && gameObject.activeInHierarchy; } }
		/// <summary>
		/// Always zero here, as no clip is sampled; Unity gives the root motion of the last
		/// evaluated frame.
		/// </summary>
		public Vector3 deltaPosition { get { return Vector3.zero; } }

		// The CRC-32 of the name, as Unity hashes state and parameter names.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { parameters[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { object v; return parameters.TryGetValue(id, out v) ? (int)v : 0; }
		public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { parameters[id] = value; }
		/// <summary>
		/// The trigger stays true until set again, whereas Unity resets a trigger once a transition
		/// uses it.
		/// </summary>
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }

		public void Play(string stateName) { Play(StringToHash(stateName)); }
		public void Play(int stateNameHash) { state = stateNameHash; stateStart = Time.time; }
		/// <summary>
		/// The layer is ignored, so every layer shares the one state.
		/// </summary>
		public void Play(int stateNameHash, int layer) { Play(stateNameHash); }

		// The state last played, one second long.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// Unlike Unity, length is always 1 and normalizedTime is seconds since Play times the
			// current speed: at speed 2, 0.75 s in gives 1.5.
			return new AnimatorStateInfo { fullPathHash = state, nameHash = state, length = 1f, normalizedTime = (Time.time - stateStart) * speed };
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
		/// <summary>
		/// Never in a transition here, since Play switches state at once.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash { get; internal set; }
		public int nameHash { get; internal set; }
		public int tagHash { get; internal set; }
		public float length { get; internal set; }
		public float normalizedTime { get; internal set; }
	}

	public struct AnimatorTransitionInfo
	{
		public int nameHash { get; internal set; }
		public int fullPathHash { get; internal set; }
		public float normalizedTime { get; internal set; }
	}

	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

	public class RuntimeAnimatorController : Object
	{
		public virtual AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		RuntimeAnimatorController controller;
		public RuntimeAnimatorController runtimeAnimatorController { get { return controller; } set { controller = value; } }
		public override AnimationClip[] animationClips { get { return controller == null ? new AnimationClip[0] : controller.animationClips; } }
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> list = new List<AnimationEvent>();
		public float length { get; set; } = 1f;
		public AnimationEvent[] events { get { return list.ToArray(); } set { list.Clear(); if (value != null) list.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { list.Add(evt); }
	}

	// The legacy Animation (a MonoBehaviour here, for the player loop's OnEnable and Update).
	public class Animation : MonoBehaviour
	{
		bool playing;
		float start, reached;

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;

		void OnEnable() { if (playAutomatically) Play(); }

		public bool Play() { playing = clip != null; start = Time.time; reached = -1f; return playing; }

		void Update()
		{
			if (!playing) return;
			float t = Time.time - start;
			foreach (AnimationEvent e in clip.events)
				if (e.time > reached && e.time <= t) gameObject.SendMessage(e.functionName);
			reached = t;
			playing = t < clip.length;
		}
	}

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}
}
