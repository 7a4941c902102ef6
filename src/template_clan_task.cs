using Cross;
using UnityEngine;

/// <summary>
/// One row of the guild task list (ClanTask): the mission's name, its goal progress, and the state
/// mark shown once the task is accepted (ClanTask counts those marks). Clicking the row selects it
/// in ClanTask, which shows its button and awards.
/// </summary>
public class template_clan_task : MonoBehaviour
{
	public UILabel taskName;
	public UILabel desc;
	public UISprite state;

	private Variant _data;

	void Start()
	{
		UIEventListener.Get(gameObject).onClick = OnClickTask;
	}

	/// <summary>
	/// data is ClanTask's row: rmis, misid, accept, commit (handed in), complete (goal reached),
	/// misconf and misinfo (the goal detail).
	/// </summary>
	public void InitData(Variant data)
	{
		_data = data;
		taskName.text = data["misconf"]["name"]._str;
		state.gameObject.SetActive(data["accept"]._bool);
		UpdateDesc(data);
	}

	/// <summary>The goal progress text, from the row's misinfo.</summary>
	public void UpdateDesc(Variant data)
	{
		_data = data;
		Variant misinfo = data["misinfo"];
		desc.text = misinfo == null ? string.Empty : misinfo["desc"]._str;
	}

	private void OnClickTask(GameObject go)
	{
		if (_data == null)
		{
			return;
		}
		ClanTask clanTask = GetComponentInParent<ClanTask>();
		if (clanTask != null)
		{
			clanTask.OnClick(_data);
		}
	}
}
