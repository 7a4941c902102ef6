using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The "find a team" list; opening it asks the server for the published teams, a teamItem row
/// each from the reply (its join button asks to join).
/// </summary>
public class UIToolTeamPanel : MonoBehaviour
{
	public Transform listPos;
	public teamItem listItem;

	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
		if (isShow)
		{
			GameDataManager.teamData.get_pubed_team();
		}
	}

	public void SetTeams(List<team_info> teams)
	{
		for (int i = 0; i < listPos.childCount; i++)
			Destroy(listPos.GetChild(i).gameObject);
		for (int i = 0; i < teams.Count; i++)
		{
			GameObject go = NGUITools.AddChild(listPos.gameObject, listItem.gameObject);
			go.SetActive(true);
			go.GetComponent<teamItem>().SetData(teams[i]);
		}
	}
}
