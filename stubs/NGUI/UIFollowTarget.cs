// Stands in for the UIFollowTarget of NGUI's HUD text add-on: keeps a widget over a world object;
// with no cameras drawing, it only exists to be enabled or disabled.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
}
