// Stands in for NGUI's UITexture: a widget showing a texture; MakePixelPerfect takes its size.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public override void MakePixelPerfect()
	{
		if (mTexture == null) return;
		mWidth = mTexture.width;
		mHeight = mTexture.height;
	}
}
