using UnityEngine;

/// <summary>
/// The practice dungeon's part of the dungeon guide: its exit button leaves the level.
/// </summary>
public class PracticeGuide : MonoBehaviour
{
	public void OnClickExit()
	{
		GameDataManager.levelData.OutLevel();
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
}
