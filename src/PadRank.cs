using System.Collections;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The rank screen: rank-type toggles (named "Pvp", ...) over a list of rows (RankChildCtr).
/// </summary>
public class PadRank : PadBase
{
	public Transform toggleParent;
	public UIScrollView scrollView;

	/// <summary>
	/// Rank type chosen (1 cloak rank, 3 pet rank...), the index of its toggle among the toggles.
	/// </summary>
	public uint _uintCurSelectedRankTypeIndex;

	private string curToggle = string.Empty;

	/// <summary>The row each rank entry is copied from, in the list under the scroll view.</summary>
	public RankChildCtr template;

	/// <summary>
	/// Opened on the "Pvp" toggle, asks for the arena's rank (the ladder level's).
	/// </summary>
	public override void ShowPad(bool isShow = true)
	{
		base.ShowPad(isShow);
		if (isShow && curToggle == "Pvp")
			GameDataManager.awardData.GetPvpRankInfo(LoadConfigManager.svrLevelConfig.GetChallengelvl(LoadConfigManager.clientGeneralConfig.GetChallengelvl()["ltpid"]));
	}

	/// <summary>
	/// The arena's rank, best first: a row each (place, name with cid, camp, class, combat power).
	/// </summary>
	public void SetPvpRank(s2c_award_res data)
	{
		Transform list = template.transform.parent;
		for (int i = list.childCount - 1; i >= 0; i--)
		{
			if (list.GetChild(i) != template.transform)
				Destroy(list.GetChild(i).gameObject);
		}
		StartCoroutine(FillPvpRank(data, list));
	}

	/// <summary>
	/// The rows shown at once and, from the next frame (their Start has readied the action
	/// button), filled as each player's info comes.
	/// </summary>
	IEnumerator FillPvpRank(s2c_award_res data, Transform list)
	{
		List<RankChildCtr> rows = new List<RankChildCtr>();
		for (int i = 0; i < data.pt_plys_ary.Count; i++)
		{
			rows.Add(NGUITools.AddChild(list.gameObject, template.gameObject).GetComponent<RankChildCtr>());
			rows[i].gameObject.SetActive(true);
		}
		yield return null;
		for (int i = 0; i < rows.Count; i++)
		{
			int place = i + 1;
			RankChildCtr row = rows[i];
			RemotePlayerManager.Instance.GetPlayerInfoByCid(data.pt_plys_ary[i].cid, (cid, info) =>
			{
				Variant msg = new Variant();
				string[] cols = { place.ToString(), info.name, info.camp.ToString(), SystemManager.database.GetLanguagePark("carr", "carr_" + info.carr), info.combpt.ToString() };
				for (int c = 0; c < cols.Length; c++)
				{
					Variant col = new Variant();
					col["text"] = cols[c];
					if (c == 1)
						col["cid"] = cid;
					msg.pushBack(col);
				}
				row.InitChildMessage(msg, true, true);
				RemotePlayerManager.Instance.backActlist.Remove(cid);
			});
		}
	}

	public void SetCurToggle(string name)
	{
		curToggle = name;
		UIToggle[] toggles = toggleParent.GetComponentsInChildren<UIToggle>(true);
		for (int i = 0; i < toggles.Length; i++)
		{
			bool on = toggles[i].name == name;
			toggles[i].Set(on);
			if (on)
			{
				_uintCurSelectedRankTypeIndex = (uint)i;
			}
		}
	}

	public string GetCurToggle()
	{
		return curToggle;
	}

	public uint GetCurSelectedRankTypeIndex()
	{
		return _uintCurSelectedRankTypeIndex;
	}

	/// <summary>
	/// Whether a row stands for a monster rather than a player (its action button is off): no
	/// rank the files fill lists monsters.
	/// </summary>
	public bool IsThisRankInfoMon(int cid)
	{
		return false;
	}

	/// <summary>
	/// A row dragged drags the list up or down.
	/// </summary>
	public void OnDragItem(GameObject go, Vector2 delta)
	{
		scrollView.transform.localPosition += new Vector3(0f, delta.y, 0f);
	}

	public void OnPressedChild(GameObject go, bool pressed)
	{
	}
}
