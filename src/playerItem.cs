using UnityEngine;

/// <summary>
/// One member of the team's enter confirmation (Pad_TeamConfirm): head, name, level, the leader
/// mark, and whether the member has confirmed (isRead) or is still awaited (the wait mark).
/// </summary>
public class playerItem : MonoBehaviour
{
	public GameObject ShowMsg;
	public UILabel PlayerName;
	public UILabel PlayerLv;
	public UISprite headSpriteName;
	public GameObject Leader;
	public GameObject wait;
	public GameObject ready;

	private team_teammate _data;
	private bool _isRead;

	public team_teammate data
	{
		get { return _data; }
	}

	/// <summary>True once the member has confirmed.</summary>
	public bool isRead
	{
		get { return _isRead; }
	}

	public string plname
	{
		get { return _data == null ? string.Empty : _data.name; }
	}

	/// <summary>A null member hides the slot.</summary>
	public void SetPlayerData(team_teammate data)
	{
		_data = data;
		if (data == null)
		{
			ShowMsg.SetActive(false);
			return;
		}
		PlayerName.text = data.name;
		PlayerLv.text = "Lv." + data.level;
		if (data.camp == 0)
		{
			headSpriteName.spriteName = "head_" + data.sex;
		}
		else
		{
			headSpriteName.spriteName = "head_" + data.carr + "_" + data.sex + "_" + data.camp;
		}
		ShowMsg.SetActive(true);
	}

	public void SetTeamLeader(bool b)
	{
		Leader.SetActive(b);
	}

	/// <summary>Waiting: not confirmed yet; SetWait(false) marks the member ready.</summary>
	public void SetWait(bool b)
	{
		_isRead = !b;
		wait.SetActive(b);
		ready.SetActive(!b);
	}
}
