using Cross;
using LitJson;
using NetSocket.Request;

/// <summary>
/// Chat: sends a line to a channel, and reads the system messages whose content comes as JSON in
/// the message's spec.
/// </summary>
public class ChatData
{
	/// <summary>Sends text on channel tp (to / privateName: the whispered player, 0 and null for a channel).</summary>
	public void chat_msg(uint tp, string text, uint to, bool voice = false, uint voiceLen = 0, string privateName = null)
	{
		c2s_chat_msg req = new c2s_chat_msg();
		req.tp = tp;
		req.msg = text;
		req.to = to;
		req.name = privateName;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>The system message's content (spec read as JSON), null when it has none or it is not JSON.</summary>
	public Variant getSpecData(s2c_chat_msg msg)
	{
		if (string.IsNullOrEmpty(msg.spec))
			return null;
		try
		{
			return _toVariant(JsonMapper.ToObject(msg.spec));
		}
		catch (JsonException)
		{
			return null;
		}
	}

	/// <summary>The text to show for a system message with no ready text: the spec itself, else the line.</summary>
	public string getSpecText(s2c_chat_msg msg)
	{
		return string.IsNullOrEmpty(msg.spec) ? msg.msg : msg.spec;
	}

	private static Variant _toVariant(JsonData d)
	{
		if (d == null)
			return null;
		if (d.IsObject)
		{
			Variant v = new Variant();
			v.setToDct();
			foreach (string k in d.Keys)
				v[k] = _toVariant(d[k]);
			return v;
		}
		if (d.IsArray)
		{
			Variant v = new Variant();
			v.setToArr();
			for (int i = 0; i < d.Count; i++)
				v.pushBack(_toVariant(d[i]));
			return v;
		}
		if (d.IsString)
			return (string)d;
		if (d.IsBoolean)
			return (bool)d;
		if (d.IsDouble)
			return (double)d;
		if (d.IsLong)
			return (long)d;
		return (int)d;
	}
}
