// Stands in for NGUI's UILabel: keeps its text and style; ResizeFreely/ResizeHeight labels take
// their size from NGUIText's approximate layout.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	// Typed Object so the blank-prefab fill leaves it empty: a font is an asset, not a child.
	[SerializeField] Object mFont;
	public Color effectColor = Color.black;
	public FontStyle fontStyle = FontStyle.Normal;

	public string text { get { return mText; } set { mText = value ?? ""; ProcessText(); } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; ProcessText(); } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; ProcessText(); } }
	public UIFont bitmapFont { get { return mFont as UIFont; } set { mFont = value; } }

	public void UpdateNGUIText()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.rectWidth = mOverflow == Overflow.ResizeFreely ? 1000000f : mWidth;
	}

	void ProcessText()
	{
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
		UpdateNGUIText();
		Vector2 size = NGUIText.CalculatePrintedSize(mText);
		if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(1, Mathf.CeilToInt(size.x));
		mHeight = Mathf.Max(1, Mathf.CeilToInt(size.y));
		if (autoResizeBoxCollider) ResizeCollider();
	}

	public override void MakePixelPerfect() { ProcessText(); }
}
