using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The mailbox: the mail headers the server sent (_mail_list; a new list object each time the whole
/// box arrives, which the mail screen checks to rebuild its rows) and the mail requests.
/// </summary>
public class MailData
{
	public List<mails> _mail_list = new List<mails>();

	/// <summary>The whole mailbox.</summary>
	public void set_mails(List<mails> list)
	{
		_mail_list = list != null ? list : new List<mails>();
	}

	public void on_new_mail(mails m)
	{
		_mail_list.Add(m);
	}

	/// <summary>A mail the server deleted.</summary>
	public void on_del_mail(uint id)
	{
		for (int i = 0; i < _mail_list.Count; i++)
		{
			if (_mail_list[i].id == id)
			{
				_mail_list.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// The attachments of a mail were taken: the items-received popup lists them ("tpid,cnt,...",
	/// shown when the claim asked for it), and the mail keeps no items.
	/// </summary>
	public void on_get_mail_item(uint id)
	{
		for (int i = 0; i < _mail_list.Count; i++)
		{
			if (_mail_list[i].id == id)
			{
				if (GUIManager.GetItmSuccessPanel != null && _mail_list[i].itm != null && _mail_list[i].itm.itm != null)
				{
					string items = string.Empty;
					foreach (msg_itm it in _mail_list[i].itm.itm)
						items += (items.Length > 0 ? "," : "") + it.id + "," + it.cnt;
					GUIManager.GetItmSuccessPanel._setItems(items);
				}
				_mail_list[i].itm = null;
				_mail_list[i].itms_cnt = 0;
			}
		}
	}

	/// <summary>The full text of a mail opened: its header takes the flags the server sent with it (read now).</summary>
	public void on_get_mail(s2c_get_mail msg)
	{
		for (int i = 0; i < _mail_list.Count; i++)
		{
			if (_mail_list[i].id == msg.id)
				_mail_list[i].flag = msg.flag;
		}
	}

	// ---- requests ----

	public void get_mail(uint id, uint glbmail)
	{
		c2s_get_mail req = new c2s_get_mail();
		req.id = id;
		NetworkManager.ClientHandle.Send(req);
	}

	public void del_mail(uint id)
	{
		c2s_del_mail req = new c2s_del_mail();
		req.id = id;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>Claims a mail's attachments; the items that come show in the items-received popup.</summary>
	public void get_mail_item(uint id)
	{
		if (GUIManager.GetItmSuccessPanel != null)
			GUIManager.GetItmSuccessPanel.needshow = true;
		c2s_get_mail_item req = new c2s_get_mail_item();
		req.id = id;
		NetworkManager.ClientHandle.Send(req);
	}
}
