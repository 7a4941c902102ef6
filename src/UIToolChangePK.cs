using UnityEngine;

/// <summary>
/// The PK mode chooser: one toggle a mode (1 to 4, see HeadsDisplay's pk_state), the current
/// one on; choosing sends the new mode.
/// </summary>
public class UIToolChangePK : MonoBehaviour
{
	public UIToggle[] modes = new UIToggle[0];

	void Awake()
	{
		for (int i = 0; i < modes.Length; i++)
		{
			uint mode = (uint)(i + 1);
			UIEventListener.Get(modes[i].gameObject).onClick = delegate(GameObject go) { OnChoose(mode); };
		}
	}

	public void showPad(bool isShow)
	{
		gameObject.SetActive(isShow);
		if (isShow)
		{
			for (int i = 0; i < modes.Length; i++)
			{
				modes[i].Set(i + 1 == PlayerManager.characterInfo.pk_state);
			}
		}
	}

	private void OnChoose(uint mode)
	{
		GameDataManager.generalData.SendPKState(mode, 1);
		showPad(false);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
}
