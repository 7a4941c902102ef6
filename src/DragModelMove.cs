/*
 * A horizontal drag starts a slide that Update carries out at 0.02 units per frame. A rightward
 * slide runs while local x is at most 0 and shows model1; a leftward slide runs until local x
 * drops below -327 and shows model2. Further drags are ignored until the running slide ends.
 */
using UnityEngine;

public class DragModelMove : MonoBehaviour
{
	private Vector3 starpos;

	private bool rightflag;

	private bool leftflag;

	private bool canmove = true;

	public GameObject model1;

	public GameObject model2;

	private void Awake()
	{
		starpos = transform.localPosition;
	}

	public void OnDragObject(Vector2 deltaPos)
	{
		if (deltaPos.x > 0f)
		{
			if (canmove)
				rightflag = true;
		}
		else if (deltaPos.x < 0f)
		{
			if (canmove)
				leftflag = true;
		}
	}

	private void Update()
	{
		if (rightflag)
		{
			canmove = false;
			// If the slide starts with x already above 0, this branch never runs, so the flags
			// clear without toggling the models.
			if (transform.localPosition.x <= 0)
			{
				transform.Translate(Vector3.right * 0.02f);
				model2.SetActive(false);
				model1.SetActive(true);
			}
			else if (transform.localPosition.x > 0)
			{
				rightflag = false;
				canmove = true;
			}
		}
		else if (leftflag)
		{
			canmove = false;
			transform.Translate(Vector3.left * 0.02f);
            model1.SetActive(false);
            model2.SetActive(true);
            if(transform.localPosition.x<-327){
                leftflag=false;
                canmove=true;
            }
        }

    }
}
