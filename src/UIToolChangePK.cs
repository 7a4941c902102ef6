using UnityEngine;

/// <summary>
/// The PK mode chooser: its view's popup list offers the modes 0 to 4 (Pad_MainGUI.ChangePk's
/// names), and a chosen item goes out through Pad_MainGUI.OnChangePkState.
/// </summary>
public class UIToolChangePK : MonoBehaviour
{
	public void showPad(bool isShow)
	{
		gameObject.SetActive(isShow);
	}
}
