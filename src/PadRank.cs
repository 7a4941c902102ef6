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
