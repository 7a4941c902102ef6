// Stands in for the iTween animation add-on: MoveTo puts the object at the target at once (the
// tween's end state), as nothing here is drawn between frames.
using UnityEngine;

public class iTween
{
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		target.transform.position = position;
	}
}
