/*
 * One row of the clan join-request list. Setdata fills the labels from a request and keeps its
 * cid. The accept and reject handlers later send that cid to the clan data with the matching
 * verdict, then remove the request.
 */
using UnityEngine;



public class applyListprefab : MonoBehaviour {

	public UILabel name;
	public UILabel level;
	public UILabel job;
	//数据
	public GameObject agree;
	public GameObject disagree;
	public GameObject greyagree;
	public GameObject greydisagree;
	private uint cid;

	public void Setdata(clan_reqsC data, bool show) {
		if (data != null) {
			cid = data.cid;
			_setname (data.name);
			_setlevel (data.lvl);
			uint mycamp = GameDataManager.clanData.clanCamp ();
			// The job text key joins the player's own camp, the job and the job level; e.g. camp
			// 1, carr 2, carrlvl 0 gives "carr_1_2_0".
			string str = SystemManager.database.GetLanguagePark ("carr", "carr_" + mycamp + "_" + data.carr + "_" + data.carrlvl);
			_setcarrStr (str);
		}

		// This runs even when data is null, so the buttons still follow show: true shows the live
		// pair, false shows the grey pair.
		_setFunbtn (show);
	}

	private void _setname(string txt) {
		if (name != null) {
			name.text = txt;
		}
	}

	private void _setlevel(uint txt) {
		if (level != null) {
			level.text = txt+"";
		}
	}

	private void _setcarrStr(string txt) {
		if (job != null) {
			job.text = txt;
		}
	}

	private void _setFunbtn(bool show) {
		agree.SetActive (show);
		disagree.SetActive (show);
		greyagree.SetActive (!show);
		greydisagree.SetActive (!show);
	}

	public void applybtn() {
		GameDataManager.clanData.aprov_join_clan (cid, true);
		GameDataManager.clanData.remove_clan_req (cid);
	}

	public void delete() {
		GameDataManager.clanData.aprov_join_clan (cid, false);
		GameDataManager.clanData.remove_clan_req (cid);
	}

	public uint getCid() {
		return cid;
	}

	public void _Destoryself() {
		Destroy (gameObject);
	}
}
