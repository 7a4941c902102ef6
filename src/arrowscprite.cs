/*
 * Shows the arrow while a list with four or more children is scrolled below a threshold, and hides
 * it otherwise. The child count is read once at Start, so children added later are not counted.
 */
using UnityEngine;
public class arrowscprite : MonoBehaviour
{
    public GameObject arrow;

    public Transform Viewlist;
    private int index = 0;
    private float height = 137.7f;

    void Start()
    {
        this.index = this.Viewlist.childCount;
    }
	 void Update()
    {
        showArrow();   
    }
	private void showArrow()
    { 
        if(this.index <=3)  arrow.SetActive(false);
    
    
        if(this.index >=4 )
        {
            float posLocalY =  this.Viewlist.localPosition.y;
            // With 5 children the threshold is 5 * 137.7 - 252 = 436.5.
            if(posLocalY< this.index*height-252) arrow.SetActive(true);
            else arrow.SetActive(false);
        }   
        
    }
}
