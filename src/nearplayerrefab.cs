/*
 * Fills a nearby-player row from a join-request record and can send a team invite for the stored
 * player id. Carr names come from the language database, and nothing in this class calls the
 * parameterless inviteJoinTeam, so whatever owns the row has to invoke it.
 */
using UnityEngine;

public class nearplayerrefab : MonoBehaviour {
	public UILabel playerName;
	public UILabel playerCarr;
	public UILabel playerLevel;
	public GameObject GreyBtn;
	public GameObject Btn;

	private uint cid;

	public void SetData(team_join_reqs data)
	{

		// There is no null check here, so a null record throws.
		cid = data.cid;
		_setplayerName(data.name);
		_setplayerCarr(data.carr);
		_setplayerlevel(data.level);
		_setBtn (data.sameteam);
	}


	private void _setplayerName(string txt)
	{
		if(playerName!=null)
		{
			playerName.text = txt;
		}
	}
	private void _setplayerCarr(uint carr)
	{
		if(playerCarr!=null)
		{
			string txt = string.Empty;
			// Keys are "carr_" plus the carr value; for example, 3 reads "carr_3". Any other value
			// leaves the label unchanged.
			if(carr == 1)
			{
				txt = SystemManager.database.GetLanguagePark("carr", "carr_1");
			}
			if(carr == 2)
			{
				txt = SystemManager.database.GetLanguagePark("carr", "carr_2");
			}
			if(carr == 3)
			{
				txt = SystemManager.database.GetLanguagePark("carr", "carr_3");
			}
			if(carr == 4)
			{
				txt = SystemManager.database.GetLanguagePark("carr", "carr_4");
			}
			if (!string.IsNullOrEmpty(txt))
			{
				playerCarr.text = txt;
			}
		}
	}
	private void _setplayerlevel(uint lvl)
	{
		if(playerLevel!=null)
		{
			playerLevel.text = lvl.ToString();
		}
	}
	private void _setBtn(uint same)
	{
		if(GreyBtn!=null && Btn!=null)
		{
			// Uses the same rule as the invite row: 1 shows the grey button, 2 shows the active
			// one, and other values change nothing.
			if(same == 1)
			{
				Btn.SetActive(false);
				GreyBtn.SetActive(true);
			}else if(same == 2)
			{
				Btn.SetActive(true);
				GreyBtn.SetActive(false);
			}
		}
	}
	public void inviteJoinTeam()
	{
		if(cid > 0)
		{
			GameDataManager.teamData.invite_join_team(cid, string.Empty);
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		}
	}
}
