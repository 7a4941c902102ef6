/*
 * Shows one player in a list row with an invite button. SetData stores the player's id, carr and
 * sex, fills the labels and head sprite, and switches between the active and grey invite buttons
 * using the sameteam value. Clicking the active button, wired in Start, sends a team invite for
 * the stored cid with an empty second argument, shows a pop-up tip and plays a sound.
 */
using UnityEngine;

public class inviteItem : MonoBehaviour {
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
	//加入按钮
	public GameObject addBtn;
	//灰色按钮
	public GameObject GreyBtn;

	private team_join_reqs _data;
	private uint cid;
	private uint ltpid;
	private uint carr;
	private uint sex;

	void Start ()
	{
		// addBtn must be assigned, because Start uses it without a null check.
		UIEventListener.Get(addBtn.gameObject).onClick = new UIEventListener.VoidDelegate (inviteJoinTeam);
	}
	/// <summary>
	/// //设置数据
	/// </summary>
	/// <param name="data">Data.</param>
	public void SetData(team_join_reqs data)
	{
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
		_setBtn (data.sameteam);
		_sethead ();
	}

	private void _sethead()
	{
		if(teamName!=null)
		{
			if(_data.camp == 0)
			{
				headIcon.spriteName = "head_"+sex;
			}else{
				// Example: carr 1, sex 2, camp 4 gives "head_1_2_4"; camp 0 gives "head_2".
				headIcon.spriteName = "head_"+carr.ToString()+"_"+sex+"_"+_data.camp;
			}
		}
	}
	/// <summary>
	/// //设置名字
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
			// Values outside 1–4 leave the label's previous text in place.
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
			lableLevel.text = lvl+"레벨";
		}
	}

	/// <summary>
	/// //是否同队伍
	/// </summary>
	/// <param name="same">If set to <c>true</c> same.</param>
	private void _setBtn(uint same)
	{
		if(GreyBtn!=null && addBtn!=null)
		{
			// Value 1 hides the invite button and shows the grey one, value 2 does the reverse,
			// and any other value leaves both as they were.
			if(same == 1)
			{
				addBtn.SetActive(false);
				GreyBtn.SetActive(true);
			}else if(same == 2)
			{
				addBtn.SetActive(true);
				GreyBtn.SetActive(false);
			}
		}
	}
	//组队邀请
	public void inviteJoinTeam(GameObject go)
	{
		// cid stays 0 until SetData receives a request, so a click before then does nothing.
		if(cid > 0)
		{

			// The tip is shown at click time, before the invite is sent and without waiting for
			// any reply.
			UIToolTipManager.Instance.ShowPopTipMessage("이미 초대를 보냈습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG,0,false);
			GameDataManager.teamData.invite_join_team(cid, string.Empty);
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		}
	}

}
