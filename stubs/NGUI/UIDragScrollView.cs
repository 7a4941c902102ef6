// Stands in for NGUI's UIDragScrollView: links a draggable item to the scroll view it drags.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	// Typed Object so the blank-prefab fill leaves it empty: it points at a scroll view above.
	[SerializeField] Object mScrollView;

	public UIScrollView scrollView { get { return mScrollView as UIScrollView; } set { mScrollView = value; } }
}
