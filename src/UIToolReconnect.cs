using UnityEngine;

/// <summary>
/// The reconnect notice of the tip layer (nothing in the files shows it).
/// </summary>
public class UIToolReconnect : MonoBehaviour
{
}
