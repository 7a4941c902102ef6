// Stands in for NGUI's UIDragScrollView: links a draggable item to the scroll view it drags.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	UIScrollView mScrollView;

	public UIScrollView scrollView { get { return mScrollView; } set { mScrollView = value; } }
}
