// Stands in for quicksdk, the sign-in and payment SDK behind PlatformSdkManager.Connector.
// Sign-in answers through the game's callback with the account the start sets (account/token);
// logout calls back as logged out. Payment always answers cancelled (unpaid) unless a test's own
// call sets answerPaid; nothing is ever granted here (the game server credits a real payment).
using System;
using UnityEngine;

namespace quicksdk
{
	// The SDK's user record; SystemManager.OnClickLogin takes one and reads nothing from it.
	public class UserInfo
	{
	}

	public class QuickSDK
	{
		// The account the player signs in with, set by the start; no account means sign-in is cancelled.
		public static string account = "";
		public static string token = "";
		public static string channel = "0";
		// Only a test's own call sets this.
		public static bool answerPaid = false;

		// The signed-in account as {"uid","token","channelid"}; empty until sign-in.
		public string ParamLogin = "";

		public void Login(Action onLogin, Action onCancel)
		{
			if (string.IsNullOrEmpty(account))
			{
				Debug.Log("quicksdk: sign-in cancelled (no account)");
				if (onCancel != null)
					onCancel();
				return;
			}
			SimpleJSON.JSONClass json = new SimpleJSON.JSONClass();
			json.Add("uid", new SimpleJSON.JSONData(account, true));
			json.Add("token", new SimpleJSON.JSONData(token, true));
			json.Add("channelid", new SimpleJSON.JSONData(channel, true));
			ParamLogin = json.ToString();
			Debug.Log("quicksdk: signed in " + account);
			if (onLogin != null)
				onLogin();
		}

		public void Logout(Action onLogout)
		{
			ParamLogin = "";
			Debug.Log("quicksdk: logged out");
			if (onLogout != null)
				onLogout();
		}

		public void UpdateRoleInfo(string json)
		{
			Debug.Log("quicksdk: role info " + json);
		}

		public void ExchangeGoods(string json)
		{
			Pay(json, null);
		}

		public void Pay(string json, Action<bool> onResult)
		{
			Debug.Log("quicksdk: payment " + (answerPaid ? "paid" : "cancelled") + " " + json);
			if (onResult != null)
				onResult(answerPaid);
		}

		public void ShowCafe()
		{
			Debug.Log("quicksdk: community page");
		}

		// The SDK has no exit dialog of its own: the game shows its own.
		public void Exit(Action onNoExitDialog)
		{
			if (onNoExitDialog != null)
				onNoExitDialog();
		}
	}
}
