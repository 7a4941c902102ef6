using System.Collections.Generic;
using UnityEngine;

/// <summary>On a cloth skin: the names of the bones its mesh is skinned to, in order, so the
/// character can bind it to its own skeleton.</summary>
public class SkinBonesRecord : MonoBehaviour
{
	public List<string> BoneNames = new List<string>();
}
