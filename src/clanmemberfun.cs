/*
 * Popup of actions on one selected clan member. showWindow stores the member and opens the leader
 * page, the normal-member page or the second page, chosen by the local player's own clan rank.
 * close hides every page and runs in Awake, so the popup starts hidden. Most actions build a
 * localized prompt with the member's name and show a confirm dialog. On confirm they send the
 * request through the clan, friend, chat or team managers. Every action reads _selectMbData, so
 * showWindow must have been called with a record first.
 */
using UnityEngine;
using NetSocket.Request;
using System;

public class clanmemberfun : MonoBehaviour 
{

	public GameObject LeaderPage; //leader
	public GameObject MemberPage;//member
	public GameObject appointPage;//appoint page
	public GameObject background;
	public GameObject secondLeaderpage;
	//数据
	private clan_plysC _selectMbData;
	public UILabel memberNameLabel;
	public UILabel leaderPageNameLabel;
	public UILabel appointNameLabel;
	public UILabel secNameLabel;
	//tips的字符
	private string tipStr;
	//执行方法
	private static Action ajs;

	void Awake () {
		close ();
	}

	//刷新显示
	public void showWindow(clan_plysC data) {
		// A null record is ignored, and the previous selection and pages stay as they were.
		if (data != null) {
			_selectMbData = data;

			if (GameDataManager.clanData.selfIsClanLeader()) {
				background.SetActive (true);
				leaderPageNameLabel.text = data.name;
				LeaderPage.SetActive (true);
			} else if (GameDataManager.clanData.selfIsClanNormal()) {
				background.SetActive (true);
				memberNameLabel.text = data.name;
				MemberPage.SetActive (true);
			} else {
				background.SetActive(true);
				secNameLabel.text = data.name;
				secondLeaderpage.SetActive(true);
			}
		}
	}

	public void close() {
		background.SetActive (false);
		LeaderPage.SetActive (false);
		MemberPage.SetActive (false);
		appointPage.SetActive (false);
		secondLeaderpage.SetActive (false);
	}

	//踢出帮会
	public void kickMember() {
		tipStr = SystemManager.database.GetLanguagePark ("LGUIClanImpl", "kickMember");
		// The localized text is a format string, and the member's name fills its placeholder.
		tipStr = DebugTrace.Printf (tipStr, new string[]{_selectMbData.name});
		UIToolTipManager.Instance.ShowDialogTip (tipStr, _onKickMember, null, false, "확인", "취소");
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	//任职动态显

	public void SetJob() {
		// This swaps the leader page for the appointment page inside the same popup.
		LeaderPage.SetActive (false);
		appointNameLabel.text = _selectMbData.name;
		appointPage.SetActive (true);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	//任命掌门
	public void setLeader() {
		tipStr = SystemManager.database.GetLanguagePark ("LGUIClanImpl", "setLeader");
		tipStr = DebugTrace.Printf (tipStr, new string[]{_selectMbData.name});
		UIToolTipManager.Instance.ShowDialogTip (tipStr, _onSetLeader, null, false, "확인", "취소");
	}

	//任命长老
	public void setZhanglao() {
		tipStr = SystemManager.database.GetLanguagePark ("LGUIClanImpl", "setZhanglao");
		tipStr = DebugTrace.Printf (tipStr, new string[]{_selectMbData.name});
		UIToolTipManager.Instance.ShowDialogTip (tipStr, _onSetZhanglao, null, false, "확인", "취소");
	}

	//任命护法
	public void setHufa() {
		tipStr = SystemManager.database.GetLanguagePark ("LGUIClanImpl", "setHufa");
		tipStr = DebugTrace.Printf (tipStr, new string[]{_selectMbData.name});
		UIToolTipManager.Instance.ShowDialogTip (tipStr, _onSetHufa, null, false, "확인", "취소");
	}

	//任命副掌门
	public void setPresbyter() {
		tipStr = SystemManager.database.GetLanguagePark ("LGUIClanImpl", "setPresbyter");
		tipStr = DebugTrace.Printf (tipStr, new string[]{_selectMbData.name});
		UIToolTipManager.Instance.ShowDialogTip (tipStr, _onSetPresbyter, null, false, "확인", "취소");
	}

	//撤销职务
	public void unsetjob() {
		string res = string.Empty;
		// These rank codes match the ones sent by the setters below: 3 presbyter, 2 hufa, 1
		// zhanglao, and the reset sends 0.
		if (_selectMbData.clanc == 3u) {
			res = "unsetPresbyter";
		} else if (_selectMbData.clanc == 2u) {
			res = "unsetHufa";
		} else if (_selectMbData.clanc == 1u) {
			res = "unsetZhanglao";
		}
		tipStr = SystemManager.database.GetLanguagePark ("LGUIClanImpl", res);
		tipStr = DebugTrace.Printf (tipStr, new string[]{_selectMbData.name});
		UIToolTipManager.Instance.ShowDialogTip (tipStr, _onUnsetJob, null, false, "확인", "취소");
	}

	//选中玩家上黑名单
	public void addBlock() {
		// The block and friend prompts use fixed text plus the name rather than a localized
		// lookup.
		tipStr = "블랙리스트 확인" + _selectMbData.name;
		UIToolTipManager.Instance.ShowDialogTip (tipStr, _onAddBlack, null, false, "확인", "취소");
	}


	//选中玩家加好友
	public void addFriend() {
		tipStr = "친구추가" + _selectMbData.name;
		UIToolTipManager.Instance.ShowDialogTip (tipStr, _onAddFriend, null, false, "확인", "취소");
	}

	/// <summary>
	/// Chat opens straight away, with no confirm dialog.
	/// </summary>
	public void chatTo() {
		tipStr = _selectMbData.name;
		_onChatTo ();
	}

	//邀请成员组队
	public void inviteJoinTeam() {
		_inviteJoinTeam ();
	}

	//查看玩家资料
	public void check() {
		_checkRole ();
	}

	private void _onKickMember() {
		GameDataManager.clanData.kick_clan_ply(_selectMbData.cid);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
		// The popup is hidden after the request, but the stored selection stays.
		close ();
	}
	
	private void _onSetLeader() {
		// Handing over leadership uses change_clan_leader rather than a rank code.
		GameDataManager.clanData.change_clan_leader(_selectMbData.cid);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
		close ();
	}
	
	private void _onSetPresbyter() {
		GameDataManager.clanData.change_ply_clanc(_selectMbData.cid, 3u);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
		close ();
	}
	
	private void _onSetHufa() {
		GameDataManager.clanData.change_ply_clanc(_selectMbData.cid, 2u);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
		close ();
	}
	
	private void _onSetZhanglao() {
		GameDataManager.clanData.change_ply_clanc(_selectMbData.cid, 1u);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
		close ();
	}
	
	private void _onUnsetJob() {
		GameDataManager.clanData.change_ply_clanc(_selectMbData.cid, 0u);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
		close ();
	}

	private void _onAddBlack() {
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
		// The block and friend requests differ only in the second argument, and neither one closes
		// the popup.
		GUIManager.FriendPanel.changeFriendType(3, 3, _selectMbData.cid);
	}

	private void _onAddFriend() {
		GUIManager.FriendPanel.changeFriendType(3, 1, _selectMbData.cid);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	private void _onChatTo() {
		// Opens the chat pad on tab 5, selects that tab, then adds a private chat under the
		// member's name.
		GUIManager.chattingroomPanel.ShowPad(true,5);
		GUIManager.chattingroomPanel.setClickRadio (5);
		GUIManager.chattingroomPanel.AddPrivateChat (_selectMbData.name);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	private void _inviteJoinTeam() {
		// When team_id is zero or less, a team is created before the invite is sent.
		if (GameDataManager.teamData.team_id <= 0) {
			GUIManager.Teampanel.creatTeam();
		}
		GameDataManager.teamData.invite_join_team (_selectMbData.cid,string.Empty);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	private void _checkRole() {
		PadBase.needCallBack = true;		//让顶级面板隐藏的时候不执行顶级面板的返回函数
		// The callback brings the clan panel back on page 1, tab 1, with the ClanMember toggle
		// selected.
		PadBase.callback = ()=>{
			GUIManager.ClanPanel.SetpageIndex(1);
			GUIManager.ClanPanel.ChangeTog(1);
			GUIManager.ClanPanel.SetTog("ClanMember");
		};            

		// Looks up the member by cid and hands the result to the role info panel's setter.
		RemotePlayerManager.Instance.GetPlayerInfoByCid (
			_selectMbData.cid, 
			GUIManager.RoleInfoPanel.setVlaue,
			1,false,false);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
		close ();
	}
}
