/*
 * Shows and fades scroll-edge indicator lines for a list: while dragging, upline or downline
 * appears depending on the list's y position, and otherwise the line panel fades.
 */
using UnityEngine;

public class Wuxunupdate : MonoBehaviour {

	public GameObject  list;
	public GameObject upline;
	public GameObject downline;
	public Transform rowlist;
	private float height;
	public UIScrollView _list;
	public UIPanel linepanel;
	// Use this for initialization
	void Start () {
		int i = 0;
		for (int m=0; m<rowlist.childCount; m++) {
			if(rowlist.GetChild(m).gameObject.activeSelf){
				i++;
			}
		}
		// Each active row counts 36 units, so ten rows give 360 and downline shows while y stays
		// below 259.
		height = i * 36;
	}

	void control()
	{
		if(this._list.isDragging){
			linepanel.alpha=1;
			if( list.transform.localPosition.y >102)
			{
				upline.SetActive(true);
			}
			else
			{
				upline.SetActive(false);
			}			
		}
		else{
			// Both checks fade when not dragging, so alpha falls by 0.04 each frame.
			linepanel.alpha-=0.02f;
		}		
	}
	
	void controldown()
	{
		if(this._list.isDragging){
			if( list.transform.localPosition.y < height-101 )
			{
				downline.SetActive(true);
			}
			else
			{
				downline.SetActive(false);
			}	
		}
		else{
			linepanel.alpha-=0.02f;
		}
	}
	
	void  Update (){

		control();
		controldown();

	}
}
