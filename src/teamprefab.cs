using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One slot of the team page (TeamScript._teamMemberArr): the member's head, name, level and
/// leader mark, and a state mark (0 near or self, 1 online out of sight, 2 offline). Only the
/// leader's slots take clicks, which open the member's tip with promote and kick.
/// </summary>
public class teamprefab : MonoBehaviour
{
	public GameObject msgGo;
	public UILabel PlayerName;
	public UILabel PlayerLevel;
	public UISprite headSpriteName;
	public GameObject Leader;
	public GameObject faraway;
	public GameObject offline;
	public BoxCollider clickBox;

	private team_teammate _data;
	private bool _isClick;

	/// <summary>The member's cid, 0 for an empty slot.</summary>
	public uint cid
	{
		get { return _data == null ? 0 : _data.cid; }
	}

	/// <summary>
	/// The team list only names members in the team, and nothing marks one as logged off, so a
	/// filled slot counts as online.
	/// </summary>
	public bool online
	{
		get { return _data != null; }
	}

	void Start()
	{
		UIEventListener.Get(gameObject).onClick = OnClickMember;
	}

	/// <summary>A null member empties the slot.</summary>
	public void SetData(team_teammate data)
	{
		_data = data;
		if (data == null)
		{
			msgGo.SetActive(false);
			return;
		}
		PlayerName.text = data.name;
		PlayerLevel.text = "Lv." + data.level;
		if (data.camp == 0)
		{
			headSpriteName.spriteName = "head_" + data.sex;
		}
		else
		{
			headSpriteName.spriteName = "head_" + data.carr + "_" + data.sex + "_" + data.camp;
		}
		Leader.SetActive(data.cid == GameDataManager.teamData.team_leader);
		msgGo.SetActive(true);
	}

	public void SetPlyState(int state)
	{
		faraway.SetActive(state == 1);
		offline.SetActive(state == 2);
	}

	public void SetIsClick(bool b)
	{
		_isClick = b;
		if (clickBox != null)
		{
			clickBox.enabled = b;
		}
	}

	private void OnClickMember(GameObject go)
	{
		if (!_isClick || _data == null || _data.cid == PlayerManager.characterInfo.cid)
		{
			return;
		}
		List<UIToolTipManager.TipsEnum> list = new List<UIToolTipManager.TipsEnum>();
		list.Add(UIToolTipManager.TipsEnum.lookInfo);
		list.Add(UIToolTipManager.TipsEnum.privateChat);
		list.Add(UIToolTipManager.TipsEnum.promoteToCap);
		list.Add(UIToolTipManager.TipsEnum.kickTeam);
		UIToolTipManager.Instance.ShowCheckTip(list, _data.name, _data.cid, true);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
}
