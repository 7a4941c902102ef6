/*
 * Greys out each assigned sprite once, in Awake; the other callbacks do nothing.
 */
using UnityEngine;

public class setgrey : MonoBehaviour {
    public UISprite a;
    public UISprite c;
    void Awake ()
        {
        if (a != null)
            a.SetGray(true);
        if (c != null)
            c.SetGray(true);
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
}
