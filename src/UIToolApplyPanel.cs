using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The join requests to the player's team: one applyItem row a request (its buttons answer it).
/// </summary>
public class UIToolApplyPanel : MonoBehaviour
{
	public UIGrid grid;
	public applyItem rowTemplate;
	public GameObject nolable;

	/// <summary>
	/// Requests waiting for an answer (set by the team tip).
	/// </summary>
	public List<team_join_reqs> reqs = new List<team_join_reqs>();

	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
		if (isShow)
		{
			SetApplyData();
		}
	}

	/// <summary>
	/// Rebuilds the rows; a request answered is dropped by its row's button before this runs.
	/// </summary>
	public void SetApplyData()
	{
		rowTemplate.gameObject.SetActive(false);
		NGUITools.DestroyChildren(grid.transform);
		for (int i = 0; i < reqs.Count; i++)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, rowTemplate.gameObject);
			go.SetActive(true);
			go.GetComponent<applyItem>().SetData(reqs[i]);
		}
		nolable.SetActive(reqs.Count == 0);
		grid.repositionNow = true;
	}
}
