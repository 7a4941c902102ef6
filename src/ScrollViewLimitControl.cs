/*
 * Shows the arr indicator while the scroll panel still has rows below the visible area. The
 * maximum scroll distance is computed once in Start, and Update compares it with the current clip
 * offset every frame.
 */
using System;
using LitJson;
using System.Diagnostics;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

public class ScrollViewLimitControl : MonoBehaviour
{
    public int limitCount;
    public GameObject arr;
    public Transform Parent;
    public int ColumnLimit;
    public int EachColumnDis;
    public UIPanel MyPanel;

    private float MaxDisY;

    private void GetMaxOffsetDis()
    {
        GetChildCount();
        // For example, 7 children in 3 columns make 3 rows; at 100 per row in a 250-high clip,
        // MaxDisY is 50. The height comes from this object's UIPanel, while Update reads MyPanel.
        int i = Mathf.CeilToInt((float)limitCount / (float)ColumnLimit);
        float panelHeight = this.gameObject.GetComponent<UIPanel>().finalClipRegion.w;
        MaxDisY = i * EachColumnDis - panelHeight;
    }

    private void GetChildCount()
    {
        if(Parent != null)
            limitCount = Parent.childCount;
    }

	// Use this for initialization
	void Start () {
        GetMaxOffsetDis();
	}
	
	// Update is called once per frame
	void Update () {
        // clipOffset.y goes negative as the view scrolls down, so it is negated. The arrow hides
        // when the content fits, exceeds the clip by at most 10, or is within 12 of the end.
        if (MaxDisY < 0f)
            arr.SetActive(false);
        else if (MaxDisY <= 10f)
            arr.SetActive(false);
        else if ((MyPanel.clipOffset.y * -1f) >= MaxDisY - 12f)
            arr.SetActive(false);
        else
            arr.SetActive(true);
	}
}
