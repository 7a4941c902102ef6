using System;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The game's side of the sign-in and payment SDK (reached through PlatformSdkManager.Instance.Connector):
/// the signed-in account that payment orders and support mails carry, logout, payment, the
/// community page and the back-key exit check.
/// </summary>
public class SdkHelper
{
    public static SdkHelper instence = new SdkHelper();

    // Sign-in kind (1 Google, 2 Facebook, 3 Naver) and store (1 Google Play, 2 ONE store), as
    // pad_system labels them; 0 when the SDK has not said.
    public int usertype;
    public int payType;
    public bool isroot;
    // Where the payment service reports a finished payment, so the game server credits the order.
    public string u8skdPayNotifalUrl = "";

    public static string u8userID { get { return Account("uid"); } }
    public static string sdkUserID { get { return Account("uid"); } }
    public static string platform { get { return Account("channelid"); } }
    public string userID { get { return Account("uid"); } }

    /// <summary>
    /// A field of the signed-in account ({"uid","token","channelid"}); empty before sign-in.
    /// </summary>
    static string Account(string key)
    {
        JSONNode json = JSON.Parse(PlatformSdkManager.Instance.Connector.ParamLogin);
        if (json == null || json[key] == null)
        {
            return "";
        }
        return json[key].Value;
    }

    public void LoginOut()
    {
        PlatformSdkManager.Instance.Connector.Logout(OnLoggedOut);
    }

    /// <summary>Back to the login scene once the SDK has signed the account out.</summary>
    void OnLoggedOut()
    {
        Debug.Log("SDK logged out");
        SystemManager.instance.StartCoroutines(SystemManager.instance.OnClickLogin("LoginStep"));
    }

    /// <summary>Signs in to the game with the account the SDK answered ({"uid","token","channelid"}).</summary>
    public void GameLogin(string playerInfo)
    {
        SystemManager.instance.StartCoroutines(SystemManager.instance._SDKDoLogin(playerInfo));
    }

    /// <summary>Back key: the SDK's exit dialog, or the game's own when the SDK has none.</summary>
    public void IsThereAnExit()
    {
        PlatformSdkManager.Instance.Connector.Exit(delegate()
        {
            exit_control.instance.ShowExit();
        });
    }

    public void ShowCafe()
    {
        PlatformSdkManager.Instance.Connector.ShowCafe();
    }

    /// <summary>
    /// The order is paid (or not) in the SDK; the currency comes only from the game server once
    /// the payment service reports the order, so the game grants nothing here.
    /// </summary>
    public void Pay(string json)
    {
        PlatformSdkManager.Instance.Connector.Pay(json, OnPayResult);
    }

    void OnPayResult(bool paid)
    {
        Debug.Log(paid ? "SDK payment done, waiting for the server" : "SDK payment cancelled");
    }
}
