// Stands in for NGUI's UICenterOnChild: springs the scroll panel so a child sits in the middle of
// the clip, and reports the centred object through onCenter (onFinished when the spring stops).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;

	public void CenterOn(Transform target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel != null)
		{
			Vector4 clip = panel.finalClipRegion;
			Vector3 local = panel.transform.InverseTransformPoint(target.position);
			Vector3 offset = new Vector3(local.x - clip.x, local.y - clip.y, 0f);
			SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - offset, springStrength).onFinished = onFinished;
		}
		if (onCenter != null) onCenter(target.gameObject);
	}
}
