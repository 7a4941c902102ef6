using UnityEngine;

/// <summary>
/// The "find a team" list; opening it asks the server for the published teams (TeamScript
/// fills the rows from the reply).
/// </summary>
public class UIToolTeamPanel : MonoBehaviour
{
	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
		if (isShow)
		{
			GameDataManager.teamData.get_pubed_team();
		}
	}
}
