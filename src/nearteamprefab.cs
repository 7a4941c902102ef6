/*
 * Fills a nearby-team row from a team record. joinTeam sends a join request with the stored team
 * id, target id and difficulty, without any level or entry-count check.
 */
using UnityEngine;

public class nearteamprefab : MonoBehaviour {
	public UILabel teamName;
	public UILabel teamCaplevel;
	public UILabel teamNumber;

	private uint Tid;
	private uint ltpid;
	private uint diff;

	public void SetData(team_info data)
	{
		Tid = data.tid;
		ltpid = data.ltpid;
		diff = data.ldiff;
		_setteamName(data.lname);
		_setteamCaplevel(data.llevel);
		_setteamNumber(data.curcnt);
	}


	private void _setteamName(string txt)
	{
		if(teamName!=null)
		{
			teamName.text = txt;
		}
	}
	private void _setteamCaplevel(uint lvl)
	{
		if(teamCaplevel!=null)
		{
			teamCaplevel.text = lvl.ToString();
		}
	}
	private void _setteamNumber(uint text)
	{
		if(teamNumber!=null)
		{
			string txt = string.Empty;
			// Counts below 5 get a colour tag. For example, 3 gives "[f90808]3[-]/5" and 5 gives
			// "5[-]/5".
			if(text < 5)
			{
				txt = "[f90808]";
			}
			teamNumber.text = txt+text.ToString()+"[-]/5";
		}
	}

	public void joinTeam()
	{
		GameDataManager.teamData.join_team_req(Tid, ltpid, 0, diff, false);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
}
