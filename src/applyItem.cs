/*
 * Shows one incoming join request in a list row and lets the local player accept or refuse it.
 * SetData copies the requester's id, carr and sex into fields and fills the labels and head
 * sprite. The button handlers wired in Start reply using the stored cid, so SetData must run
 * before a click for the reply to name the right requester.
 */
using UnityEngine;

public class applyItem : MonoBehaviour {
	//职业
	public UILabel lableCarr;
	//队长头像
	public UISprite headIcon;
	//队伍名字
	public UILabel teamName;
	//队伍人数
	public UILabel teamNum;
	//队伍目标
	public UILabel teamMuBiao;
	//等级
	public UILabel lableLevel;
	//不同意
	public GameObject noBtn;
	//同意
	public GameObject yesBtn;

	private team_join_reqs _data;
	private uint cid;
	private uint ltpid;
	private uint carr;
	private uint sex;

	void Start ()
	{
		// Both button objects must be assigned in the inspector, because Start uses them without a
		// null check.
		UIEventListener.Get(yesBtn.gameObject).onClick = new UIEventListener.VoidDelegate (_yes);
		UIEventListener.Get(noBtn.gameObject).onClick = new UIEventListener.VoidDelegate (_no);
	}
	/// <summary>
	/// //设置数据
	/// </summary>
	/// <param name="data">Data.</param>
	public void SetData(team_join_reqs data)
	{
		// A null request is ignored, so the row keeps whatever it showed before.
		if(data==null)
		{
			return;
		}
		_data = data;
		cid = data.cid;
		carr = data.carr;
		sex = data.sex;
		_setplayerName (data.name);
		_setplayerCarr (data.carr);
		_setplayerlevel (data.level);
		_sethead ();
	}
	/// <summary>
	/// //设置头像
	/// </summary>
	private void _sethead()
	{
		if(teamName!=null)
		{
			if(_data.camp == 0)
			{
				headIcon.spriteName = "head_"+sex;
			}else{
				// Example: carr 2, sex 1, camp 3 gives "head_2_1_3"; camp 0 ignores carr and gives
				// "head_1".
				headIcon.spriteName = "head_"+carr.ToString()+"_"+sex+"_"+_data.camp;
			}
		}
	}
	/// <summary>
	/// //设置队伍名字
	/// </summary>
	/// <param name="txt">Text.</param>
	private void _setplayerName(string txt)
	{
		if(teamName!=null)
		{
			teamName.text = txt;
		}
	}
	/// <summary>
	/// //设置职业
	/// </summary>
	/// <param name="carr">Carr.</param>
	private void _setplayerCarr(uint carr)
	{
		if(lableCarr!=null)
		{
			string txt = string.Empty;
			switch (carr)
			{
			case 1:
				txt = "dao";
				break;
			case 2:
				txt = "jian";
				break;
			case 3:
				txt = "qiang";
				break;
			case 4:
				txt = "yi";
				break;
			}
			// Values outside 1–4 leave txt empty, so the label keeps its previous text instead of
			// being cleared.
			if (!string.IsNullOrEmpty(txt))
			{
				lableCarr.text = txt;
			}

		}
	}
	/// <summary>
	/// //设置玩家等级
	/// </summary>
	/// <param name="lvl">Lvl.</param>
	private void _setplayerlevel(uint lvl)
	{
		if(lableLevel!=null)
		{
			lableLevel.text = lvl + "级";
		}
	}

	/// <summary>
	/// //同意
	/// </summary>
	/// <param name="go">Go.</param>
	public void _yes(GameObject go)
	{
		GameDataManager.teamData.cofirm_join_team_req(cid,true);
		// Accepting also refreshes the apply panel's data through the tooltip manager; refusing
		// does not.
		UIToolTipManager.Instance.ToolApplyPanelTip.SetApplyData();
	}
	/// <summary>
	/// //拒绝
	/// </summary>
	/// <param name="go">Go.</param>
	public void _no(GameObject go)
	{
		GameDataManager.teamData.cofirm_join_team_req(cid,false);
	}

}
