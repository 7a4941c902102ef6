/*
 * Fills one row of the clan browse list from a server clan entry. When the row is clicked, it asks
 * the clan data to join that clan by the stored id. Camp 1 and all other camps pick different
 * sprites and backgrounds.
 */
using UnityEngine;
using Cross;

public class clanlist : MonoBehaviour {

	public UISprite Campsprite;
	public UISprite Campname;
	public UILabel Clanname;
	public UILabel ClanLVL;
	public UILabel ClanLeader;
	public UILabel memberNumber;
	public uint lvl;
	public uint clanid;
	public UISprite BG;
	public UISprite BGLine;

	public void SetClanList(clan_listC data) {
		string str = "正";
		// Only camp 1 gets the first value; any other camp, including 0, gets the second.
		if(data.camp == 1) {
			str = "正";
		} else {
			str = "邪";
		}
		SetCampsprite (str);
		SetCampname (str);
		SetBG (str);
		SetClanname (data.clname);
		SetClanLVL(data.lvl+"");
		SetClanLeader(data.name);
		clanid = data.id;
		// lvl must be set before SetmemberNumber, because that method reads it to look up the
		// clan's maxply limit.
		lvl = data.lvl;
		SetmemberNumber(data.plycnt);
	}

	private void SetCampsprite(string str) {
		if (Campsprite != null) {
			Campsprite.spriteName=str;
		}
	}
	private void SetCampname(string str) {
		if (Campname != null) {
			Campname.spriteName=str;
		}
	}
	private void SetClanname(string str) {
		if (Clanname != null) {
			Clanname.text = str;
		}
	}
	private void SetClanLVL(string str) {
		if (ClanLVL != null) {
			ClanLVL.text = str;
		}
	}
	private void SetClanLeader(string str) {
		if (ClanLeader != null) {
			ClanLeader.text = str;
		}
	}
	private void SetmemberNumber(uint str) {
		if (memberNumber != null) {
			string flag = "[ffffff]";
			// Below the limit the count is green, and at or above it the count is red. For
			// example, 20 with maxply 30 shows "[00ff00]20/30", and 30 shows "[ff0000]30/30".
			if (str < LoadConfigManager.svrGeneralConfig.get_clan_general_data(lvl, "maxply") ) {
				flag = "[00ff00]";
			} else {
				flag = "[ff0000]";
			}
			memberNumber.text = flag + str + "/" + LoadConfigManager.svrGeneralConfig.get_clan_general_data(lvl, "maxply");
		}
	}
	private void SetBG(string str) {
		if (str == "正") {
			BG.spriteName = "长条拉伸底板";
			BGLine.spriteName = "渐变线";
		} else {
			BG.spriteName = "长条拉伸底板暗红";
			BGLine.spriteName = "渐变线1";
		}

	}
	//点击
	public void Onclick () {
		GameDataManager.clanData.JoinClan(clanid);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	public void _Destoryself () {
		Destroy (this.gameObject);
	}
}
