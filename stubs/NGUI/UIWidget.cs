// Stands in for NGUI's UIWidget: a rectangle with colour, depth, size and pivot. Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	// The state fields are serialized, so Instantiate copies them as Unity copies a prefab's.
	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] int mDepth = 0;
	public bool autoResizeBoxCollider = false;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = value; if (autoResizeBoxCollider) ResizeCollider(); } }
	public int height { get { return mHeight; } set { mHeight = value; if (autoResizeBoxCollider) ResizeCollider(); } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	// Where the pivot sits inside the rectangle: (0,0) bottom-left to (1,1) top-right.
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; if (autoResizeBoxCollider) ResizeCollider(); }

	public virtual void MakePixelPerfect() { }

	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector2 po = pivotOffset;
		box.size = new Vector3(mWidth, mHeight, 0f);
		box.center = new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, 0f);
	}

	// The widget is rebuilt on its panel; with no drawing there is nothing to take off.
	public void RemoveFromPanel() { }
}
