// Stands in for NGUI's UIRect: the base of widgets and panels (alpha, cached object, anchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
	public abstract float alpha { get; set; }

	// Anchors are not modelled (nothing is drawn), so there is nothing to update.
	public void UpdateAnchors() { }
}
