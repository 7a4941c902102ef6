/*
 * Builds one button per requested action for a given player and remembers that player's name and
 * cid; a click runs the matching action against that player. The close callback is taken out and
 * cleared before the action runs, so it fires at most once per Show and only after the action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The action tip opened on another player (a rank row, a chat name...): one button a TipsEnum
/// entry, named after it, under the player's name.
/// </summary>
public class UIToolCheckInfoTip : MonoBehaviour
{
	public UILabel labName;
	public UIGrid btnGrid;
	public GameObject btnTemplate;

	private string playerName;
	private uint playerCid;
	private Action onClose;

	public void Show(List<UIToolTipManager.TipsEnum> btnNames, string name, uint cid, bool isShow, Action OnClose)
	{
		// isShow false or a null list only hides the tip, keeping the previous player and
		// callback.
		if (!isShow || btnNames == null)
		{
			gameObject.SetActive(false);
			return;
		}
		playerName = name;
		playerCid = cid;
		onClose = OnClose;
		labName.text = name;
		// The template is hidden and the old buttons destroyed before cloning, so only the new
		// list's buttons remain; clones of the hidden template are activated one by one.
		btnTemplate.SetActive(false);
		NGUITools.DestroyChildren(btnGrid.transform);
		for (int i = 0; i < btnNames.Count; i++)
		{
			// type is declared inside the loop, so each click delegate captures its own entry
			// rather than the last one.
			UIToolTipManager.TipsEnum type = btnNames[i];
			GameObject btn = NGUITools.AddChild(btnGrid.gameObject, btnTemplate);
			btn.name = type.ToString();
			btn.SetActive(true);
			UIEventListener.Get(btn).onClick = delegate(GameObject go) { OnClickBtn(type); };
		}
		btnGrid.repositionNow = true;
		gameObject.SetActive(true);
	}

	private void OnClickBtn(UIToolTipManager.TipsEnum type)
	{
		Action close = onClose;
		onClose = null;
		UIToolTipManager.Instance.SetToolTipsHide();
		switch (type)
		{
			case UIToolTipManager.TipsEnum.lookInfo:
			case UIToolTipManager.TipsEnum.cloakInfo:
				RemotePlayerManager.Instance.GetPlayerInfoByCid(playerCid, GUIManager.RoleInfoPanel.setVlaue, 1);
				break;
			case UIToolTipManager.TipsEnum.addFriend:
				GUIManager.FriendPanel.changeFriendType(3, 1, playerCid);
				break;
			case UIToolTipManager.TipsEnum.addBlack:
				GUIManager.FriendPanel.changeFriendType(3, 3, playerCid);
				break;
			case UIToolTipManager.TipsEnum.privateChat:
				GUIManager.chattingroomPanel.ShowPad(true, 5);
				GUIManager.chattingroomPanel.setClickRadio(5);
				GUIManager.chattingroomPanel.AddPrivateChat(playerName);
				break;
			case UIToolTipManager.TipsEnum.addTeam:
				// With no team (team_id 0 or less) a team is created first, and the invite is sent
				// in either case.
				if (GameDataManager.teamData.team_id <= 0)
				{
					GUIManager.Teampanel.creatTeam();
				}
				GameDataManager.teamData.invite_join_team(playerCid, string.Empty);
				break;
			case UIToolTipManager.TipsEnum.promoteToCap:
				GameDataManager.teamData.change_team_leader(playerCid);
				break;
			case UIToolTipManager.TipsEnum.kickTeam:
				GameDataManager.teamData.kick_team_member(playerCid);
				break;
		}
		if (close != null)
		{
			close();
		}
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
}
