using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effects: an effect is an object named after it under the transform it plays on (its art is
/// the engine's); state effects of a character (running dust...) are switched on and off by
/// kind.
/// </summary>
public class ParticleManager : MonoBehaviour
{
	private Dictionary<string, GameObject> stateEffects = new Dictionary<string, GameObject>();

	public void PlayParticleWithName(string name, Transform parent, float time, Action<GameObject> done)
	{
		GameObject effect = Spawn(name, parent, Vector3.zero, Vector3.zero);
		if (done != null)
		{
			done(effect);
		}
	}

	public void PlayParticleWithNameEx(string name, Transform parent, float time, Vector3 pos, Vector3 euler)
	{
		Spawn(name, parent, pos, euler);
	}

	private GameObject Spawn(string name, Transform parent, Vector3 pos, Vector3 euler)
	{
		GameObject effect = new GameObject(name);
		effect.transform.parent = parent;
		effect.transform.localPosition = pos;
		effect.transform.localEulerAngles = euler;
		return effect;
	}

	/// <summary>
	/// Shows or hides a state effect (kind, see eAnimMidAndEffect) of the character iid.
	/// </summary>
	public void ShowOrHideStatePaticle(int kind, uint iid, bool show)
	{
		string key = iid + "_" + kind;
		GameObject effect;
		if (!stateEffects.TryGetValue(key, out effect) || effect == null)
		{
			if (!show)
			{
				return;
			}
			effect = Spawn(key, transform, Vector3.zero, Vector3.zero);
			stateEffects[key] = effect;
		}
		effect.SetActive(show);
	}
}
