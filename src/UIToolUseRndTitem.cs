using UnityEngine;

/// <summary>
/// The random-item use notice of the tip layer (nothing in the files shows it).
/// </summary>
public class UIToolUseRndTitem : MonoBehaviour
{
}
