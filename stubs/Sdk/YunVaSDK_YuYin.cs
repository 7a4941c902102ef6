// Stands in for the YunVa voice-chat SDK: logs the voice login, and "plays" a voice clip by calling
// the game's finished callback at once (there is no audio here).
using System;
using UnityEngine;

public class YunVaSDK_YuYin
{
	public static YunVaSDK_YuYin Instance = new YunVaSDK_YuYin();

	public void YunVaOnLogin(string userId, string userName, string serverId)
	{
		Debug.Log("YunVa login " + userId + " " + userName + " " + serverId);
	}

	public void RecordStartPlayRequest(string filePath, string url, Action onFinished)
	{
		Debug.Log("YunVa play " + (filePath ?? url));
		if (onFinished != null)
			onFinished();
	}

	public void RecordStopPlayRequest()
	{
	}
}
