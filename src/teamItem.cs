/*
 * Shows one team in a list row and handles joining it. SetData copies the team's id, target,
 * difficulty, leader carr and sex into fields, then fills the name, member count, target, carr,
 * level and head sprite. Clicking join runs SvrLevelDataCondition on the target first. No target
 * passes at once; a target found in either of two cached config lists is checked against level
 * limits and free entries before join_team_req is sent. When the player's level is above the
 * maximum, a confirmation dialog is shown instead, and _yesGo sends the request on confirm.
 */
using UnityEngine;

public class teamItem : MonoBehaviour {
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
		// The target id is cast to int for the language key; 0 means no target.
		_setteamMuBiao((int)ltpid);
		_setCarr (carr);
		_setLevel (data.llevel);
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
			teamName.text = txt+" [5bff2f]의 파티[-]";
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
			// An unknown carr value clears the label to an empty string, unlike the request rows,
			// which keep the old text.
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
			if(txt == 0)
			{
				teamMuBiao.text = "목표：[e9c793]없음[-]";
			}else{
				// The key is "zuduifuben_" plus the target id; for example, target 12 reads
				// "zuduifuben_12".
				teamMuBiao.text = "목표：[e9c793]"+SystemManager.database.GetLanguagePark("zuduifuben","zuduifuben_"+txt)+"[-]";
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
			if(text < 5)
			{
				txt = "[f90808]";
			}
			// Example: 3 members gives "[f90808]3[-]/5" after the prefix; a full team of 5 gets no
			// colour tag.
			teamNum.text = "파티 인원수："+txt+text.ToString()+"[-]/5";
		}
	}

	/// <summary>
	/// These config entries and their comma-split target-id lists are loaded on the first check
	/// with a nonzero target, then reused by later checks on this row.
	/// </summary>
	private Cross.Variant ginfo1;
	private string[] lvlids1;
	private Cross.Variant ginfo2;
	private string[] lvlids2;

	private bool SvrLevelDataCondition(uint tpid)
	{
		
		if(tpid==0)
		{
			return true;
		}

		if(ginfo1 == null)
		{
			ginfo1 = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(1);
			// A string such as "101,102" becomes ["101","102"], and targets are matched as
			// strings, so tpid 102 is found.
			lvlids1 = ginfo1[0]["ltpid"]._str.split (",");
		}
		
		if(ginfo2 == null)
		{
			ginfo2 = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(2);
			lvlids2 = ginfo2[1]["ltpid"]._str.split (",");
		}
		
		Cross.Variant lvlConfig = null;
		string[]  lvlConfigArray = null;
		
		// When a target appears in both lists, the first list wins.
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
				// Only the first difficulty entry and its first attribute check supply min, max
				// and the difficulty used for the entry-count lookup.
				var min = level["diff_lvl"]._arr[0]["attchk"]._arr[0]["min"]._int;
				var max = level["diff_lvl"]._arr[0]["attchk"]._arr[0]["max"]._int;
				var diff = level["diff_lvl"]._arr[0]["lv"]._uint;

				Cross.Variant cnt = GameDataManager.playerEnterData.GetLevelCntInfo(tpid, (int)diff);
				int free_cnt = cnt["free_cnt"]._int;
				// The checks run in order: below min shows a tip and fails, then no free entries
				// fails, then above max asks for confirmation. Each failure returns false, so
				// joinTeam sends nothing itself.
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
					return false;
				}

				return true;
			}


		}


		
		// A nonzero target missing from both lists also blocks the join, and no tip is shown.
		return false;
	}

	private void _yesGo()
	{
		// This uses the diff field copied from the team record, not the difficulty read from
		// config during the check.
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
			// The sound plays whether or not the check passed.
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		}
	}
}
