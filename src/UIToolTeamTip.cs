using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The HUD's team notice: index 1 tells how many ask to join (a click opens the request list),
/// index 2 who invites the player (a click joins the inviter's team).
/// </summary>
public class UIToolTeamTip : MonoBehaviour
{
	public UILabel labMsg;
	public GameObject openBtn;

	private int tipIndex;
	private s2c_invite_join_team invite;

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
			labMsg.text = teamJoins.Count.ToString();
		}
		else if (index == 2 && inviteJoin != null)
		{
			invite = inviteJoin;
			labMsg.text = inviteJoin.name;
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
			GameDataManager.teamData.JoinTeam(APP.createGroup("cid", invite.cid));
		}
	}
}
