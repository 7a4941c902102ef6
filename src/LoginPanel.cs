using UnityEngine;

/// <summary>
/// The login screen of the login scene: the account form ("login": name, password, login
/// button), the panel shown once the account is accepted ("WaitPanel": enter the server), the
/// notice board shown when the config check is done, and a line of tips.
/// </summary>
public class LoginPanel : MonoBehaviour
{
	public static LoginPanel Instance;

	public GameObject login;
	public GameObject WaitPanel;
	public GameObject zhonggao;
	public UIInput _username;
	public UIInput _password;
	public UILabel tips;
	public GameObject loginBtn;
	public GameObject enterBtn;

	void Awake()
	{
		Instance = this;
		_username.transform.parent = login.transform;
		_password.transform.parent = login.transform;
		loginBtn.transform.parent = login.transform;
		enterBtn.transform.parent = WaitPanel.transform;
		UIEventListener.Get(loginBtn).onClick = delegate(GameObject go) { SystemManager.instance.SwitchLogin(); };
		UIEventListener.Get(enterBtn).onClick = delegate(GameObject go) { OnClickEnter(); };
		login.SetActive(false);
		WaitPanel.SetActive(false);
		zhonggao.SetActive(false);
		_username.value = PlayerPrefs.GetString("name", string.Empty);
		_password.value = PlayerPrefs.GetString("password", string.Empty);
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// The config check is done: the notice board and the account form come up.
	/// </summary>
	public void SetZhonggao()
	{
		zhonggao.SetActive(true);
		ShowLogin();
	}

	public void ShowLogin()
	{
		login.SetActive(true);
		WaitPanel.SetActive(false);
	}

	/// <summary>
	/// The account is accepted: the enter panel replaces the form, and a refusal's tip goes.
	/// </summary>
	public void ShowWait()
	{
		tips.text = string.Empty;
		login.SetActive(false);
		WaitPanel.SetActive(true);
	}

	/// <summary>
	/// Enters the server chosen last (the first of the list when none was): connects and gets
	/// the character list.
	/// </summary>
	public void OnClickEnter()
	{
		if (SystemManager.serverList.Count == 0)
		{
			return;
		}
		if (!SystemManager.serverList.ContainsKey(SystemManager.sid))
		{
			foreach (int sid in SystemManager.serverList.Keys)
			{
				SystemManager.sid = sid;
				break;
			}
		}
		SystemManager.instance.StartCoroutine(SystemManager.instance.DoEnter(SystemManager.serverList[SystemManager.sid]));
	}

	public void ShowTips(string msg)
	{
		tips.text = msg;
	}
}
