using System.Collections.Generic;
using UnityEngine;

/// <summary>The named anchors of a model set in its prefab (head name, effects).</summary>
public class BodyBindTransform : MonoBehaviour
{
	public List<BodyBindTransformInfo> infos = new List<BodyBindTransformInfo>();
}
