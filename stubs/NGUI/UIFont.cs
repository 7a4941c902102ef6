// Stands in for NGUI's UIFont: a bitmap or dynamic font reduced to what the loaders check.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	UIFont mReplacement;
	Material mMaterial;
	Font mDynamicFont;
	BMFont mFont;

	public UIFont replacement { get { return mReplacement; } set { mReplacement = value; } }
	public Material material { get { return mMaterial; } set { mMaterial = value; } }
	public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }
	public BMFont bmFont { get { return mFont; } set { mFont = value; } }
	public bool isDynamic { get { return mDynamicFont != null; } }
}
