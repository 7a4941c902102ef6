/*
 * Fills one clan member row. SetInfo writes level, job, contribution, online state, clan rank and
 * name into the labels. It keeps the record so the function button can hand it to the member
 * action popup. Offline members, those with a nonzero lastlogoff, get a logoff time, red time
 * text, a grey background and a grey name tag; online members get green text. The local player's
 * own row uses a different rank text key and has its function button hidden.
 */
using UnityEngine;
using Cross;
using System;



public class clanMemberinfo : MonoBehaviour {

	public UILabel clanjob;
	public UILabel level;
	public UILabel menmbername;//成员姓名
	public UILabel carrStr;
	public UILabel contribution;
	public UILabel ack_time;
	public UISprite bg;
	public clanmemberfun funpage;
	public GameObject FUNbtn;
	private clan_plysC _showData;
	private clan_plysC userdata;

	private void _setclanjob(string _clanjob) {
		if (clanjob != null) {
			clanjob.text = _clanjob;
		}
	}

	private void _setMenmbername (string  name ) {
		if (menmbername != null) {
			menmbername .text = name;
		}
	}
	
	private void _setlevel(uint lvl) {
		if (level != null) {
			level.text = lvl+"";
		}
	}
	
	private void _setcarrStr(string _carrStr) {
		if (carrStr != null) {
			carrStr.text = _carrStr;
		}
	}
	
	private void _setcontribution(uint value) {
		if (contribution != null) {
			contribution.text = value+"";
		}
	}

	private void _setAFKtime(string time) {
		if (ack_time != null) {
			ack_time.text = time;
		}
	}
	// 设置面板
	public void SetInfo(clan_plysC data) {
		if (data == null) {
			_showData = data;
			return;
		}
		userdata = data;
		uint mycamp = GameDataManager.clanData.clanCamp ();
		//等级
		if (data.lvl > 0) {
			_setlevel(data.lvl);
		}
		//职业
		if (data.carr > 0) {
			string str = SystemManager.database.GetLanguagePark("carr","carr_" + mycamp + "_" + data.carr + "_" + data.carrlvl);
            Variant carrconf = LoadConfigManager.clientGeneralConfig.getPlayerCarrStruct(data.carr, data.carrlvl);
			_setcarrStr (str);
		}
		//贡献		
		if (data.clana > 0) {
			_setcontribution (data.clana);
		} else {
			_setcontribution (0);
		}

		Variant cc = LoadConfigManager.clientGeneralConfig.getPlayerCarrStruct(userdata.carr, userdata.carrlvl);


		string AFKTime = string.Empty;
		string colorFlag = string.Empty;

		if (userdata.lastlogoff > 0) {
			DateTime datetime = APP.Instance.timer.ConvertIntDateTime(userdata.lastlogoff);
			AFKTime = datetime.ToString ("yyyy/MM/dd HH:mm");
			// The name setter below writes the name with the grey tag.
			_setGrayText ();
			ack_time.color = new Color (255/255.0f,56/255.0f,56/255.0f);
			bg.color = new Color (148/255.0f,148/255.0f,148/255.0f);
		} else{
			AFKTime = SystemManager.database.GetLanguagePark ("UITileClanLog", "online");
			ack_time.color = new Color (141/255.0f,249/255.0f,0);
			bg.color = new Color (255/255.0f,255/255.0f,255/255.0f);
		}
		// For the local player, colorFlag is put in front of the rank key, so a leader's own row
		// looks up "selfstLeader" instead of "Leader".
		if (userdata.cid == PlayerManager.characterInfo.cid) {
			colorFlag = "selfst";
		}

		_setAFKtime (AFKTime);
		string str2 = string.Empty;
		// Any rank code not matched here falls through to the "normal" key.
		if (userdata.clanc == ClanData.PRESBYTER) {
			str2 = UIUtility.GetHtmlText("UITileClanLog", colorFlag + "Presbyter");
		} else if (userdata.clanc == ClanData.LEADER) {
			str2 = UIUtility.GetHtmlText("UITileClanLog", colorFlag + "Leader");
		} else if (userdata.clanc == ClanData.HUFA) {
			str2 = UIUtility.GetHtmlText("UITileClanLog", colorFlag + "Hufa");
		} else if (userdata.clanc == ClanData.ZHANGLAO) {
			str2 = UIUtility.GetHtmlText("UITileClanLog", colorFlag + "Zhanglao");
		} else{
			str2 = UIUtility.GetHtmlText("UITileClanLog", colorFlag + "normal");
		}

		_setclanjob (str2);
		// The colour tag goes in front of the name only for offline members; online names are
		// written plain.
		_setMenmbername ((userdata.lastlogoff > 0 ? "[585858]" : "") + data.name);
		if (data.cid == PlayerManager.characterInfo.cid) {
			FUNbtn.SetActive(false);
		}
	}

	private void _setGrayText() {
		menmbername.text = "[585858]"+menmbername.text;
	}

	public void OpenFnnctionBtn () {
		// This passes the record kept by SetInfo, so SetInfo must have run with non-null data
		// first.
		funpage.showWindow (userdata);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	public void _Destoryself() {
		Destroy (gameObject);
	}
}
