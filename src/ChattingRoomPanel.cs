using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The chat screen: channel radios, the message list (a ShowChatPrebab row a message), and the
/// input that sends to the chosen channel (tp 5 is private chat to privateName).
/// </summary>
public class ChattingRoomPanel : PadBase
{
	public UIToggle[] radios = new UIToggle[0];
	public UITable msgTable;
	public ShowChatPrebab rowTemplate;
	public UIInput input;
	public GameObject sendBtn;
	/// <summary>
	/// The whisper's target (AddPrivateChat), shown on the private channel (5) only.
	/// </summary>
	public UILabel privateLabel;

	/// <summary>
	/// Channel radio chosen (index into radios, the channel's tp; 5 is private chat; world at first).
	/// </summary>
	public int clickRadio = 10;
	public string privateName = string.Empty;

	private List<ShowChatPrebab> rows = new List<ShowChatPrebab>();

	public override void ShowPad(bool isShow, int index)
	{
		ShowPad(isShow);
		if (isShow)
		{
			setClickRadio(index);
		}
	}

	public void setClickRadio(int index)
	{
		clickRadio = index;
		for (int i = 0; i < radios.Length; i++)
		{
			radios[i].Set(i == index);
		}
	}

	public void AddPrivateChat(string name)
	{
		privateName = name;
		privateLabel.text = name;
	}

	/// <summary>
	/// Adds a message row at the bottom of the list.
	/// </summary>
	public void ShowChatMessage(s2c_chat_msg msg)
	{
		GameObject go = NGUITools.AddChild(msgTable.gameObject, rowTemplate.gameObject);
		go.SetActive(true);
		ShowChatPrebab row = go.GetComponent<ShowChatPrebab>();
		row.SetDate(msg);
		rows.Add(row);
		msgTable.repositionNow = true;
	}

	/// <summary>
	/// Stops any voice message that is playing.
	/// </summary>
	public void StopPlaySound()
	{
		for (int i = 0; i < rows.Count; i++)
		{
			if (rows[i] != null)
			{
				rows[i].StopSound();
			}
		}
	}

	/// <summary>
	/// Send button: the input's text goes to the chosen channel (a private message to privateName).
	/// </summary>
	public void OnClickSend()
	{
		if (string.IsNullOrEmpty(input.value))
		{
			return;
		}
		if (clickRadio == 5)
		{
			GameDataManager.chatData.chat_msg(5u, input.value, 0u, false, 0u, privateName);
		}
		else
		{
			GameDataManager.chatData.chat_msg((uint)clickRadio, input.value, 0u);
		}
		input.value = string.Empty;
	}

	protected override void Awake()
	{
		rowTemplate.gameObject.SetActive(false);
		UIEventListener.Get(sendBtn).onClick = delegate(GameObject go) { OnClickSend(); };
		for (int i = 0; i < radios.Length; i++)
		{
			UIToggle radio = radios[i];
			int channel = i;
			radio.onChange.Add(new EventDelegate(() => { if (radio.value) clickRadio = channel; privateLabel.gameObject.SetActive(clickRadio == 5); }));
		}
		setClickRadio(clickRadio);
	}
}
