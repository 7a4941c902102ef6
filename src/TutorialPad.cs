using UnityEngine;

/// <summary>
/// The new-player guide: a guide is a run of GuildData steps (GuildID, GuildIndex 1, 2, ...);
/// each click on the screen goes to the next step, and the guide ends after its last step.
/// </summary>
public class TutorialPad : PadBase
{
	public UILabel stepLabel;
	public GameObject nextBtn;

	/// <summary>
	/// True while a guide runs (the player's flights wait for it).
	/// </summary>
	public bool IsGuild;

	private int guildId;
	private int guildIndex;

	public TutorialPad()
	{
		isOne = false;
	}

	protected override void Awake()
	{
		UIEventListener.Get(nextBtn).onClick = delegate(GameObject go) { NextStep(); };
	}

	/// <summary>
	/// Starts guide id; a guide already done starts again only when forced.
	/// </summary>
	public void DoGuildById(int id, bool force = false)
	{
		if (!force && PlayerPrefs.GetInt("Guild_" + id, 0) == 1)
		{
			return;
		}
		guildId = id;
		guildIndex = 0;
		IsGuild = true;
		ShowPad(true);
		NextStep();
	}

	/// <summary>
	/// On entering the city: starts the first guide open at the player's level and not done yet.
	/// </summary>
	public void CheckTutorial(bool firstInCity)
	{
		if (!firstInCity || IsGuild || SystemManager.database == null || SystemManager.database.GuildDatas == null)
		{
			return;
		}
		GuildData[] datas = SystemManager.database.GuildDatas;
		for (int i = 0; i < datas.Length; i++)
		{
			if (datas[i].GuildIndex == 1 && datas[i].OpenLevel <= PlayerManager.characterInfo.level && PlayerPrefs.GetInt("Guild_" + datas[i].GuildID, 0) == 0)
			{
				DoGuildById(datas[i].GuildID);
				return;
			}
		}
	}

	private void NextStep()
	{
		guildIndex++;
		GuildData step = SystemManager.database.GetGuildDataByID(guildId, guildIndex);
		if (step == null)
		{
			PlayerPrefs.SetInt("Guild_" + guildId, 1);
			IsGuild = false;
			ShowPad(false);
			return;
		}
		stepLabel.text = guildId + "-" + guildIndex;
		if (!string.IsNullOrEmpty(step.AudioSource))
		{
			GameManager.audioManager.PlayPeristSoundWithName(step.AudioSource, step.AudioSource, false, true);
		}
	}
}
