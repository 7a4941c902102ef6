/*
 * Holds a mission row's background, two labels and a press callback, with no behaviour of its own.
 */
using UnityEngine;

public class missionTemplate : MonoBehaviour {
    public UISprite bg;
    public UILabel desc;
    public UILabel missiondesc;
    public System.Action OnPress;
}
