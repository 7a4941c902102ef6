// Stands in for NGUI's UIScrollView: scrolls its panel by moving it and shifting the clip offset
// the other way, so the content stays put in the clip's frame.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	// A finger drag sets isDragging and ends with onStoppedMoving; typed input does not drag.
	public bool isDragging = false;
	public OnDragNotification onStoppedMoving;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
	}

	// 0..1 across the content that does not fit: (0,0) shows its top-left corner, (1,1) its
	// bottom-right.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector4 clip = p.finalClipRegion;
		float cx = b.min.x + clip.z * 0.5f + Mathf.Max(0f, b.size.x - clip.z) * x;
		float cy = b.max.y - clip.w * 0.5f - Mathf.Max(0f, b.size.y - clip.w) * y;
		MoveRelative(new Vector3(clip.x - cx, clip.y - cy, 0f));
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }
}
