/*
 * Shows one team in a list row and handles joining it. SetData stores the team id, target,
 * difficulty, leader carr and sex, then fills the labels and the head sprite; the join button is
 * wired in Start. A click runs SvrLevelDataCondition on the target. Zero passes; a target in
 * either cached config list must meet the minimum level and have free entries left. Being above
 * the maximum level opens a confirmation dialog whose confirm path, _yesGo, sends join_team_req
 * with the stored difficulty.
 */
using UnityEngine;

public class teamTeamItem : MonoBehaviour {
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

	private team_info _data;
	private uint Tid;
	private uint ltpid;
	private uint carr;
	private uint sex;
	private uint diff;

	void Start ()
	{
		// addBtn must be assigned, because Start uses it without a null check.
		UIEventListener.Get(addBtn.gameObject).onClick = new UIEventListener.VoidDelegate (joinTeam);
	}
	/// <summary>
	/// //设置数据
	/// </summary>
	/// <param name="data">Data.</param>
	public void SetData(team_info data)
	{
		if(data==null)
		{
			return;
		}
		_data = data;
		Tid = data.tid;
		ltpid = data.ltpid;
		diff = data.ldiff;
		carr = data.lcarr;
		sex = data.lsex;
		_setteamName(data.lname);
		_setteamNumber(data.curcnt);
		_setteamMuBiao((int)ltpid);
		_setCarr (carr);
		_setLevel (data.llevel);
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
				// Example: carr 4, sex 1, camp 2 gives "head_4_1_2"; camp 0 gives "head_1".
				headIcon.spriteName = "head_"+carr.ToString()+"_"+sex+"_"+_data.camp;
			}
		}
	}

	/// <summary>
	/// //队伍名字
	/// </summary>
	/// <param name="txt">Text.</param>
	private void _setteamName(string txt)
	{
		if(teamName!=null)
		{
			teamName.text = txt+" 의 파티";
		}
	}
	/// <summary>
	/// //等级
	/// </summary>
	/// <param name="level">Level.</param>
	private void _setLevel(uint level)
	{
		if(lableLevel!=null)
		{
			lableLevel.text = level+"레벨";
		}
	}
	/// <summary>
	/// //职业
	/// </summary>
	/// <param name="_carr">_carr.</param>
	private void _setCarr(uint _carr)
	{
		if(lableCarr!=null)
		{
			string txt = string.Empty;
			
			switch (_carr)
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
			// Any carr value outside 1–4 clears the label.
			lableCarr.text = txt;
		}
	}
	/// <summary>
	/// //队伍目标
	/// </summary>
	/// <param name="txt">Text.</param>
	private void _setteamMuBiao(int txt)
	{
		if(teamMuBiao!=null)
		{
			// This tests the ltpid field rather than the parameter. SetData passes that same value
			// cast to int, so they agree as long as SetData is the caller.
			if(ltpid == 0)
			{
				teamMuBiao.text = "목표：없음";
			}else{
				// For example, target 7 reads key "zuduifuben_7" from the language database.
				teamMuBiao.text = "목표："+SystemManager.database.GetLanguagePark("zuduifuben","zuduifuben_"+txt);
			}
		}
	}
	/// <summary>
	/// //队伍人数
	/// </summary>
	/// <param name="text">Text.</param>
	private void _setteamNumber(uint text)
	{
		if(teamNum!=null)
		{
			string txt = string.Empty;
			// Example: 4 members gives "[f90808]4[-]/5" after the prefix, while 5 members gives
			// "5[-]/5".
			if(text < 5)
			{
				txt = "[f90808]";
			}
			teamNum.text = "파티인원："+txt+text.ToString()+"[-]/5";
		}
	}

	/// <summary>
	/// These caches are filled on the first check with a nonzero target and kept for the row's
	/// lifetime, so later checks skip the config lookup.
	/// </summary>
	private Cross.Variant ginfo1;
	private string[] lvlids1;
	private Cross.Variant ginfo2;
	private string[] lvlids2;

	#region 条件判断
	private bool SvrLevelDataCondition(uint tpid)
	{
		
		if(tpid==0)
		{
			return true;
		}

		if(ginfo1 == null)
		{
			ginfo1 = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(1);
			lvlids1 = ginfo1[0]["ltpid"]._str.split (",");
		}
		
		if(ginfo2 == null)
		{
			ginfo2 = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(2);
			// The second list is read from element 1 of its config entry, and the first list from
			// element 0.
			lvlids2 = ginfo2[1]["ltpid"]._str.split (",");
		}
		
		Cross.Variant lvlConfig = null;
		string[]  lvlConfigArray = null;
		
		// Target ids are compared as strings against the comma-split entries. A target found in
		// the first list is not looked up in the second.
		if(System.Array.IndexOf(lvlids1,tpid.ToString())>-1)
		{
			lvlConfig = ginfo1;
			lvlConfigArray = lvlids1;
			
		}else if(System.Array.IndexOf(lvlids2,tpid.ToString())>-1){
			
			lvlConfig = ginfo2;
			lvlConfigArray = lvlids2;
		}
		
		if(lvlConfigArray!=null && lvlConfigArray.Length >0 )
		{
			
			if(System.Array.IndexOf(lvlConfigArray,tpid.ToString())>-1)
			{
				Cross.Variant level = LoadConfigManager.svrLevelConfig.get_level_data(tpid);
				// min, max and the difficulty come from the first difficulty entry only. That
				// difficulty selects which entry counters are read.
				var min = level["diff_lvl"]._arr[0]["attchk"]._arr[0]["min"]._int;
				var max = level["diff_lvl"]._arr[0]["attchk"]._arr[0]["max"]._int;
				var diff = level["diff_lvl"]._arr[0]["lv"]._uint;

				Cross.Variant cnt = GameDataManager.playerEnterData.GetLevelCntInfo(tpid, (int)diff);
				int free_cnt = cnt["free_cnt"]._int;
				// Order matters: the minimum level is checked first, then remaining free entries,
				// and only then the maximum level, which asks rather than refuses.
				if(PlayerManager.characterInfo.level < min)
				{
					UIToolTipManager.Instance.ShowPopTipMessage("해당 던전의 요구레벨이 가장 낮습니다."+min, PopTipMsgType.SYSMSG_TYPE_MIDMSG,0,false);
					return false;
				}
				if(free_cnt <=0)
				{
					UIToolTipManager.Instance.ShowPopTipMessage("해당 던전의 입장 횟수를 모두 소진하셨습니다. ", PopTipMsgType.SYSMSG_TYPE_MIDMSG,0,false);
					return false;
				}
				
				
				if(PlayerManager.characterInfo.level>max)
				{
					UIToolTipManager.Instance.ShowDialogTip("레벨에 비해 던전난이도가 낮습니다. 진입 하시겠습니까? ",_yesGo,null,true,"확인","취소");
					// Returning false here stops joinTeam from sending; the dialog's confirm path
					// sends the request instead.
					return false;
				}

				return true;
			}


		}


		
		// A nonzero target absent from both lists fails without a tip.
		return false;
	}
	#endregion

	private void _yesGo()
	{
		GameDataManager.teamData.join_team_req(Tid,0, 0, diff);
	}

	/// <summary>
	/// 加入队伍
	/// </summary>
	/// <param name="go"></param>
	public void joinTeam(GameObject go)
	{
		if(Tid > 0)
		{
			if (SvrLevelDataCondition(ltpid))
			{
                GameDataManager.teamData.join_team_req(Tid, 0, 0, diff);
			}
			// The sound plays on every click with a nonzero team id, even when the check fails.
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		}
	}
}
