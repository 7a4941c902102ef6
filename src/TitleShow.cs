using UnityEngine;

/// <summary>
/// The title strip of the activity screens (ActivityHall, Pad_NewServerActive); they only hold it.
/// </summary>
public class TitleShow : MonoBehaviour
{
}
