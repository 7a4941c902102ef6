using UnityEngine;

/// <summary>One named anchor of a model (BodyBindTransform.infos): "name" is where the head name
/// sits.</summary>
[System.Serializable]
public class BodyBindTransformInfo
{
	public string name;
	public Transform bindtrans;
}
