using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The HUD's team notice: index 1 tells of join requests (a click opens the request list),
/// index 2 of an invitation to a team (a click opens the team screen).
/// </summary>
public class UIToolTeamTip : MonoBehaviour
{
	public UILabel labMsg;
	public GameObject openBtn;

	private int tipIndex;

	void Awake()
	{
		UIEventListener.Get(openBtn).onClick = delegate(GameObject go) { OnClickOpen(); };
	}

	public void SetData(int index, List<team_join_reqs> teamJoins, s2c_invite_join_team inviteJoin)
	{
		tipIndex = index;
		if (index == 1 && teamJoins != null)
		{
			UIToolTipManager.Instance.ToolApplyPanelTip.reqs = teamJoins;
			labMsg.text = SystemManager.database.GetLanguagePark("team", "applyTip") + teamJoins.Count;
		}
		else if (index == 2 && inviteJoin != null)
		{
			labMsg.text = SystemManager.database.GetLanguagePark("team", "inviteTip");
		}
		else
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
	}

	public void OnClickOpen()
	{
		gameObject.SetActive(false);
		if (tipIndex == 1)
		{
			UIToolTipManager.Instance.ShowApplyPanelTip();
		}
		else
		{
			GUIManager.Teampanel.ShowPad(true, 1);
		}
	}
}
