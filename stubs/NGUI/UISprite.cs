// Stands in for NGUI's UISprite: keeps its atlas and sprite name; SetGray is this game's addition.
public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName = "";
	public bool isGray;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public void SetGray(bool gray) { isGray = gray; }
}
