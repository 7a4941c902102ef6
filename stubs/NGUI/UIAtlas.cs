// Stands in for NGUI's UIAtlas: a sprite atlas reduced to its material and replacement link.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	UIAtlas mReplacement;
	Material mMaterial;

	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value; } }
	public Material spriteMaterial { get { return mReplacement != null ? mReplacement.spriteMaterial : mMaterial; } set { mMaterial = value; } }
}
