using System;
using UnityEngine;

/// <summary>
/// The look of skills and moves: effects on units, camera shakes and effects, and the shadow under
/// a model. Only the shadow object is built here; the rest only drives the engine's drawing.
/// </summary>
public static class SkillManager
{
	/// <summary>Builds the shadow under model (sized by radius) and hands it to done.</summary>
	public static void CreateShadow(GameObject model, float radius, Action<GameObject> done)
	{
		if (model == null)
		{
			return;
		}
		GameObject shadow = new GameObject("shadow");
		shadow.transform.parent = model.transform;
		shadow.transform.localPosition = Vector3.zero;
		shadow.transform.localScale = Vector3.one * radius;
		if (done != null)
		{
			done(shadow);
		}
	}

	/// <summary>Shakes the camera with the shake of the given type (drawing only).</summary>
	public static void ShakeCamera(int shakeType)
	{
	}

	/// <summary>Plays the camera effect of a skill cast by the player (drawing only).</summary>
	public static void CameraEffect(SkillTemplate sk)
	{
	}

	/// <summary>Plays the effect resource resId of a skill on caster (and target) (drawing only).</summary>
	public static void PlaySkillEffect(BaseController caster, int resId, BaseController target = null)
	{
	}

	/// <summary>Plays the effect effectName on caster's bind point bindParent (drawing only).</summary>
	public static void PlayEffectWithName(string effectName, string bindParent, BaseController caster, float delay)
	{
	}
}
