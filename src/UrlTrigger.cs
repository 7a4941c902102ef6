using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows the [url=...] links of labels (chat, mission track, tips): "openui_checkTip_name_cid"
/// opens the action tip of a player, "openui_clantask", "openui_smithy" and "openui_compose"
/// open those screens, "ApplyTeam_tid_inv_ltpid_diff" asks to join the team a chat post offers.
/// </summary>
public static class UrlTrigger
{
	public static void Linkfun(string url)
	{
		if (string.IsNullOrEmpty(url))
		{
			return;
		}
		string[] parts = url.Split('_');
		if (parts[0] == "openui" && parts.Length > 1)
		{
			OpenUi(parts);
		}
		else if (parts[0] == "ApplyTeam" && parts.Length >= 5)
		{
			GameDataManager.teamData.join_team_req(uint.Parse(parts[1]), uint.Parse(parts[3]), 0, uint.Parse(parts[4]));
		}
		else
		{
			Debug.LogWarning("UrlTrigger: unknown link " + url);
		}
	}

	private static void OpenUi(string[] parts)
	{
		switch (parts[1])
		{
			case "checkTip":
				// The name may hold '_' itself: the cid is the last part.
				if (parts.Length >= 4)
				{
					string name = string.Join("_", parts, 2, parts.Length - 3);
					uint cid = uint.Parse(parts[parts.Length - 1]);
					if (cid == PlayerManager.characterInfo.cid)
					{
						return;
					}
					List<UIToolTipManager.TipsEnum> btns = new List<UIToolTipManager.TipsEnum>();
					btns.Add(UIToolTipManager.TipsEnum.lookInfo);
					btns.Add(UIToolTipManager.TipsEnum.privateChat);
					btns.Add(UIToolTipManager.TipsEnum.addFriend);
					btns.Add(UIToolTipManager.TipsEnum.addTeam);
					UIToolTipManager.Instance.ShowCheckTip(btns, name, cid, true);
				}
				break;
			case "clantask":
				GUIManager.ClanPanel.ShowPad(true);
				GUIManager.ClanPanel.SetTog("ClanTask");
				break;
			case "smithy":
				GUIManager.ForgePanel.ShowPad(true, 0);
				break;
			case "compose":
				GUIManager.ComposePanel.ShowPad(true);
				break;
			default:
				Debug.LogWarning("UrlTrigger: unknown screen " + parts[1]);
				break;
		}
	}
}
