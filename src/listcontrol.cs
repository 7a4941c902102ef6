using UnityEngine;

/// <summary>
/// Holds a scroll bar reference only. Start and Update do nothing.
/// </summary>
public class listcontrol : MonoBehaviour {
    public UIScrollBar prefab;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
