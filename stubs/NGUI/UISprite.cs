// Stands in for NGUI's UISprite: keeps its atlas and sprite name; SetGray is this game's addition.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	// Typed Object so the blank-prefab fill leaves it empty: an atlas is an asset, not a child.
	[SerializeField] Object mAtlas;
	[SerializeField] string mSpriteName = "";
	public bool isGray;

	public UIAtlas atlas { get { return mAtlas as UIAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public void SetGray(bool gray) { isGray = gray; }
}
