/*
 * Rotates the attached object from drag deltas: a horizontal drag turns it about the down axis
 * when RotateX is set, and a vertical drag about the right axis when RotateY is set.
 */
using UnityEngine;

/// <summary>
/// 专门的拖拽类
/// </summary>

public class UIDragRotation : MonoBehaviour
{
    public bool RotateX = true;
    public bool RotateY = false;
    public void OnDragObject(Vector2 deltaPos)
    {
        if (RotateX)
        {
            this.transform.Rotate(Vector3.down * deltaPos.x);
        }
        if (RotateY)
        {
            this.transform.Rotate(Vector3.right * deltaPos.y);
        }
    }
}
