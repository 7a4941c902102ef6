/*
 * Mail box panel built from the mail list held by GameDataManager.mailData. ShowPad and mailRank
 * create one template_mail row per mail under mailParant, indexed by id in mailList. Picking a row
 * calls SelectMail, which stores selectId and requests the mail; UpdateMail then fills the detail
 * view and award slots, but only for the mail whose id matches selectId. getMailItem records
 * collected mails in getMailID so rebuilt rows keep their attachment icon hidden, and the delete
 * actions refuse mails whose attachment icon still shows. Methods that change the list also switch
 * between the empty view (none) and the list and detail views (right, left).
 */
using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;
using NetSocket.Request;

public class mailPanel : PadBase
{
	/// <summary>
	/// Prefab cloned into the award slots by CreateGuiBagItems.
	/// </summary>
	public GuiBagItem templateBg;
	/// <summary>
	/// Row prefab cloned once per mail by AddMail.
	/// </summary>
	public template_mail tmail;
	public UILabel mailTitle;
	public UILabel mailDesc;
	public UILabel mailType;
	public UILabel mailDate;
	public GameObject mailParant;
	/// <summary>
	/// Id of the mail in the detail view; UpdateMail stores details for other ids without showing
	/// them.
	/// </summary>
	uint selectId;

	public GuiBagItem[] awardItems;
	public GameObject itemCont;
	public GameObject none;
	public GameObject right;
	public GameObject left;
	public UIScrollView uisv;

	bool isFirstOpen;
	/// <summary>
	/// The list object last shown; ShowPad rebuilds only when the manager holds a different list
	/// object.
	/// </summary>
	public List<mails> _mail_list = new List<mails>();
	/// <summary>
	/// Row per mail id. AddMail uses Dictionary.Add, which throws on a repeated id, so mailRank
	/// clears this first.
	/// </summary>
	public Dictionary<uint, template_mail> mailList = new Dictionary<uint, template_mail>();
	/// <summary>
	/// Latest formatted detail record per mail id, overwritten on each update.
	/// </summary>
	Dictionary<uint, s2c_get_mail> mailDetilList = new Dictionary<uint, s2c_get_mail>();
	/// <summary>
	/// Ids whose items were collected; the same id can be added more than once.
	/// </summary>
	List<uint> getMailID = new List<uint>();

	void Awake()
	{
	}

	/// <summary>
	/// Editor menu action that replaces every child of itemCont with five award slots 120 units
	/// apart.
	/// </summary>
	[ContextMenu("creatckbag")]
	public void creatckbag()
	{
		this.awardItems = null;
		NGUITools.DestroyChildren(this.itemCont.transform);
		if (this.awardItems == null || (this.awardItems != null && this.awardItems.Length == 0))
			this.awardItems = this.CreateGuiBagItems(this.itemCont.transform, 5, 120);
	}

	/// <summary>
	/// Clones templateBg once per column at x = width * i, so slot 3 at width 120 sits at x = 360,
	/// and returns the slots in that order, each initialised through Maincreat and SetIcon.
	/// </summary>
	public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
	{
		GuiBagItem[] arrayReturnItems = new GuiBagItem[column];
		Vector3 tPos = Vector3.zero;
		for (int i = 0; i < column; ++i)
		{
			GameObject itemObj = (GameObject)GameObject.Instantiate(this.templateBg.gameObject);
			itemObj.transform.parent = tf;

			tPos.x = width * i;
			itemObj.transform.localPosition = tPos;
			itemObj.transform.localScale = Vector3.one;
			itemObj.transform.GetComponent<GuiBagItem>().Maincreat();
			itemObj.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
			arrayReturnItems[i] = itemObj.transform.GetComponent<GuiBagItem>();
		}
		return arrayReturnItems;
	}

	/// <summary>
	/// Shows the pad.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);

		if (isShow)
		{
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("menu_game_post");

			// An empty mail list shows only the empty view.
			if (GameDataManager.mailData._mail_list.Count == 0)
			{
				NGUITools.SetActive(none, true);
				NGUITools.SetActive(right, false);
				NGUITools.SetActive(left, false);
			}
			else
			{
				NGUITools.SetActive(none, false);
				NGUITools.SetActive(right, true);
				NGUITools.SetActive(left, true);

				// Reference comparison: rows are rebuilt only when mailData holds a new list
				// object, not when the same list has changed, so changes to the same list must
				// reach the rows through AddMail and DelMail.
				if (GameDataManager.mailData._mail_list != this._mail_list)
				{
					mailRank();
				}
			}
		}
	}

	/// <summary>
	/// Refreshs the mail.
	/// </summary>
	public void mailRank()
	{
		// Rows are destroyed and the dictionary cleared before re-adding, so no id is added twice.
		mailList.Clear();
		_mail_list = GameDataManager.mailData._mail_list;


		NGUITools.DestroyChildren(mailParant.transform);
		// Walks the list from its last entry to its first, so rows are created in reverse list
		// order.
		for (int i = _mail_list.Count - 1; i >= 0; i--)
		{
			mails m = _mail_list[i];
			AddMail(m);
		}
		// UITable lays out its children again on its next update.
		mailParant.GetComponent<UITable>().repositionNow = true;
	}

	/// <summary>
	/// True as soon as any mail lacks the POST_READ bit in its flag; an empty list gives false.
	/// </summary>
	public bool checkMailRed()
	{
		List<mails> mail_list = GameDataManager.mailData._mail_list;
		for (int i = 0; i < mail_list.Count; i++)
		{
			if ((mail_list[i].flag & (uint)PostItmFlag.POST_READ) != (uint)PostItmFlag.POST_READ)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Updates the mail.
	/// </summary>
	/// <param name="data">Data.</param>
	public void UpdateMail(s2c_get_mail data)
	{
		// Localises system-mail titles and messages first, so the stored detail and the view both
		// use the formatted text.
		data = formatMailData(data);

		if (GameDataManager.mailData._mail_list.Count == 0)
		{
			NGUITools.SetActive(none, true);
			NGUITools.SetActive(right, false);
			NGUITools.SetActive(left, false);
			return;
		}
		NGUITools.SetActive(none, false);
		NGUITools.SetActive(right, true);
		NGUITools.SetActive(left, true);

		if (!mailDetilList.ContainsKey(data.id))
		{
			mailDetilList.Add(data.id, data);
		}
		else
		{
			mailDetilList[data.id] = data;
		}

		// Opening a mail hides the unread marker on its row.
		if (mailList.ContainsKey(data.id))
		{
			template_mail tm = mailList[data.id];
			NGUITools.SetActive(tm.typeicon.gameObject, false);
		}

		// The slots are cleared on every update, even one for a mail that is not selected.
		for (int j = 0; j < awardItems.Length; j++)
		{
			awardItems[j].SetValue(null);
		}



		// Details for any other mail are kept in mailDetilList but not displayed.
		if (selectId == data.id)
		{
			uisv.SetDragAmount(0, 0, false);
			if (data.title.Contains("lvl_mail"))
			{
				mailTitle.text = SystemManager.database.GetLanguagePark("mail", "level_title");
			}
			else if (data.title.Contains("/shopbuyitm"))
			{
				// For a title such as "/shopbuyitm 1203", the second space-separated field, 1203,
				// is the item id used to look up the item name.
				int itemnum = Convert.ToInt32(ExtensionMethods.split(data.title, " ")[1]);
				string itemname = SystemManager.database.GetLanguagePark("itemname", itemnum.ToString());
				mailTitle.text = itemname;

			}
			else
			{
				mailTitle.text = data.title;
			}
			if (data.title.Contains("/shopbuyitm"))
			{
				mailDesc.text = SystemManager.database.GetLanguagePark("shopbuyitm", data.msg);
			}
			else
			{
				// Turns each two-character backslash-n sequence in the message into a real line
				// break.
				mailDesc.text = data.msg.Replace("\\n", Environment.NewLine);
			}
			// tm is converted by the app timer and shown as year/month/day.
			mailDate.text = APP.Instance.timer.ConvertIntDateTime(data.tm).ToString("yyyy/MM/dd");
			mailType.text = "[f1cf33]시스템 [-]";

			// Rewards fill the slots in order: bound currency, gold, items, then equipment.
			// Rewards beyond the available slots are not shown.
			int count = 0;

			if (data.itm != null)
			{
				if (data.itm.bndyb > 0 && count < awardItems.Length)
				{
					awardItems[count].ShowAwdInfo(APP.createGroup("bndyb", data.itm.bndyb));
					count++;
				}
				if (data.itm.gld > 0 && count < awardItems.Length)
				{

					awardItems[count].ShowAwdInfo(APP.createGroup("gld", data.itm.gld));
					count++;
				}
				if (data.itm.itm != null)
				{
					for (int i = 0; i < data.itm.itm.Count && count < awardItems.Length; i++)
					{
						awardItems[count].ShowAwdInfo(APP.createGroup("tpid", data.itm.itm[i].id, "cnt", data.itm.itm[i].cnt));
						count++;
					}
				}
				if (data.itm.eqp != null)
				{
					for (int i = 0; i < data.itm.eqp.Count && count < awardItems.Length; i++)
					{
						// For equipment, flvl is passed where item rewards pass a count.
						awardItems[count].ShowAwdInfo(APP.createGroup("tpid", data.itm.eqp[i].id, "cnt", data.itm.eqp[i].flvl));
						count++;
					}
				}

			}

		}
	}

	/// <summary>
	/// Rewrites system mails, recognised by a title prefix, into localised text, editing and
	/// returning the same object; any other title passes through unchanged.
	/// </summary>
	s2c_get_mail formatMailData(s2c_get_mail maildata)
	{
		if (maildata.title.Contains("/option"))
		{
			// The rest of the title after "/option" is the config type; with no config for that
			// type and the character's carr, the mail is returned as is.
			uint type = ExtensionMethods.ToUint(maildata.title.Replace("/option", string.Empty));
			Variant config = LoadConfigManager.clientGeneralConfig.GetMessengerConf((int)type, (uint)PlayerManager.characterInfo.carr);
			if (null != config)
			{
				maildata.title = SystemManager.database.GetLanguagePark("ui_text", config["title"]._str);
				maildata.frmnm = SystemManager.database.GetLanguagePark("ui_text", config["frmnm"]._str);

				// The message holds values split on "_". "500_3" has a second value above 0, so it
				// fills the "msg" template with 500 and 3; "500_0" fills "msg1" with 500 only;
				// text with no underscore uses "msg" unformatted.
				string[] msg = ExtensionMethods.split(maildata.msg, "_");
				if (null != msg && msg.Length >= 2)
				{
					//strType=000_123/0
					if (ExtensionMethods.ToUint(msg[1]) > 0)
					{
						string msgstr = SystemManager.database.GetLanguagePark("ui_text", config["msg"]._str);
						maildata.msg = DebugTrace.Printf(msgstr, msg[0], msg[1]);
					}
					else //strType=000_0/0
					{
						string msgstr = SystemManager.database.GetLanguagePark("ui_text", config["msg1"]._str);
						maildata.msg = DebugTrace.Printf(msgstr, msg[0]);
					}
				}
				else //strType=000/0
				{
					maildata.msg = SystemManager.database.GetLanguagePark("ui_text", config["msg"]._str);
				}
			}

			return maildata;
		}
		// award
		else if (maildata.title.Contains("/ladder_rank_awd/"))
		{
			uint type = ExtensionMethods.ToUint(maildata.title.Replace("/ladder_rank_awd/", string.Empty));
			maildata.title = SystemManager.database.GetLanguagePark("ui_text", "messenger_title23");
			maildata.msg = SystemManager.database.GetLanguagePark("ui_text", "messenger_msg23");
			return maildata;
		}
		else if (maildata.title.Contains("/sellitm"))
		{
			// A title such as "/sellitm 1001 x:yb,250" gives item key 1001, the first word after
			// "/sellitm ". Because the part after the colon mentions "yb", it also gives 250 as
			// the amount; otherwise the amount stays empty.
			string[] title = maildata.title.Split(':');
			string itemname = (title[0].Replace("/sellitm ", "").Split(' '))[0];

			string yb = String.Empty;
			if (title.Length > 1 && title[1].Contains("yb") && title[1].Split(',').Length > 1)
			{
				yb = title[1].Split(',')[1];
			}

			string sucesstext = SystemManager.database.GetLanguagePark("itemname", itemname);
			string gettext = DebugTrace.Printf(SystemManager.database.GetLanguagePark("mail", "t_shopSell_yb"), yb);
			string msgtext = DebugTrace.Printf(SystemManager.database.GetLanguagePark("mail", "t_shopSell_sucess"), sucesstext) + gettext + SystemManager.database.GetLanguagePark("mail", "t_shopSell_get");
			maildata.title = "경매장정보";
			maildata.msg = msgtext;

			return maildata;
		}
		return maildata;
	}

	/// <summary>
	/// Selects the mail.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SelectMail(uint id, uint glbmail)
	{
		// selectId is set before the request, so a later UpdateMail for this id fills the view.
		selectId = id;
		GameDataManager.mailData.get_mail(id, glbmail);
	}

	/// <summary>
	/// Shows a mail from the local list without a request: id 100007 matches mails whose tp is 7.
	/// Each match is copied into a new s2c_get_mail, with a null message becoming empty, then made
	/// the selected mail and passed to UpdateMail; with several matches, the last one stays shown.
	/// </summary>
	public void SelectCardMial(uint id)
	{
		if (GameDataManager.mailData._mail_list != null && GameDataManager.mailData._mail_list.Count > 0)
		{
			List<mails> tempMaillist = GameDataManager.mailData._mail_list;
			for (int i = 0; i < tempMaillist.Count; i++)
			{
				if (tempMaillist[i].tp == id - 100000)
				{
					s2c_get_mail tempMali = new s2c_get_mail();
					tempMali.glbmail = tempMaillist[i].tp;
					tempMali.id = tempMaillist[i].id;
					tempMali.tm = tempMaillist[i].tm;
					tempMali.title = tempMaillist[i].title;
					if (tempMaillist[i].msg != null)
						tempMali.msg = tempMaillist[i].msg;
					else
						tempMali.msg = string.Empty;

					tempMali.frmcid = tempMaillist[i].frmcid;
					tempMali.flag = tempMaillist[i].flag;
					tempMali.itm = new s2c_get_mail.itmC();
					// itm is read without a null check, so every matching mail must carry one.
					tempMali.itm.bndyb = tempMaillist[i].itm.bndyb;
					tempMali.itm.gld = tempMaillist[i].itm.gld;

					if (tempMaillist[i].itm.itm != null && tempMaillist[i].itm.itm.Count > 0)
					{
						List<msg_itm> itemlist = tempMaillist[i].itm.itm;
						tempMali.itm.itm = new List<s2c_get_mail.itmCC>();
						for (int j = 0; j < itemlist.Count; j++)
						{
							s2c_get_mail.itmCC newItem = new s2c_get_mail.itmCC();
							newItem.cnt = itemlist[j].cnt;
							newItem.id = itemlist[j].id;
							tempMali.itm.itm.Add(newItem);
						}
					}
					if (tempMaillist[i].itm.eqp != null && tempMaillist[i].itm.eqp.Count > 0)
					{
						List<msg_eqp> itemlist = tempMaillist[i].itm.eqp;
						tempMali.itm.eqp = new List<s2c_get_mail.eqpC>();
						for (int j = 0; j < itemlist.Count; j++)
						{
							s2c_get_mail.eqpC newItem = new s2c_get_mail.eqpC();
							newItem.flvl = itemlist[j].flvl;
							newItem.id = itemlist[j].id;
							tempMali.itm.eqp.Add(newItem);
						}
					}

					selectId = tempMali.id;
					UpdateMail(tempMali);
				}
			}
		}
	}

	/// <summary>
	/// Gets the period of public notice.
	/// </summary>
	/// <returns>The mail day.</returns>
	/// <param name="tm">Tm.</param>
	public string getMailDay(uint tm)
	{
		string tempday = string.Empty;
		// cur_server_tm is divided by 1000 to compare with tm in seconds, and whole elapsed days
		// come from dividing by 86400.
		uint startTime = (uint)(NetSocket.Connection.cur_server_tm / 1000);
		uint day = (startTime - tm) / 60 / 60 / 24;

		// Days left out of 10: a mail 3 days old shows 7, capped at 10.
		uint setday = 10 - day;
		if (setday > 10)
			setday = 10;
		tempday = setday + "일";

		return tempday;
	}


	/// <summary>
	/// Adds the mail.
	/// </summary>
	/// <param name="data">Data.</param>
	public void AddMail(mails data)
	{
		// With no mails at all, only the empty view is shown and no row is created.
		if (GameDataManager.mailData._mail_list.Count == 0)
		{
			NGUITools.SetActive(none, true);
			NGUITools.SetActive(right, false);
			NGUITools.SetActive(left, false);
			return;
		}
		NGUITools.SetActive(none, false);
		NGUITools.SetActive(right, true);
		NGUITools.SetActive(left, true);

		template_mail tempMail = (template_mail)GameObject.Instantiate(tmail);
		tempMail.transform.parent = mailParant.transform;
		tempMail.transform.localScale = Vector3.one;
		NGUITools.SetActive(tempMail.gameObject, true);

		tempMail.typetext.text = SystemManager.database.GetLanguagePark("mail", "system");
		// The attachment icon shows while the mail has items, unless its id is already in
		// getMailID.
		if (data.itms_cnt > 0)
		{
			NGUITools.SetActive(tempMail.icon.gameObject, true);
		}
		else
			NGUITools.SetActive(tempMail.icon.gameObject, false);

		if ((data.flag & (uint)PostItmFlag.POST_READ) == (uint)PostItmFlag.POST_READ)
		{
			NGUITools.SetActive(tempMail.typeicon.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(tempMail.typeicon.gameObject, true);
		}



		for (int i = 0; i < getMailID.Count; i++)
		{
			if (data.id == getMailID[i])
			{
				NGUITools.SetActive(tempMail.icon.gameObject, false);
			}
		}

		tempMail.dayText.text = getMailDay(data.tm);
		tempMail.id = data.id;
		tempMail.glbmail = (uint)data.glbmail;
		// Throws if the id already has a row in mailList.
		mailList.Add(data.id, tempMail);
		tempMail.GetComponent<UIToggle>().value = true;

		mailParant.GetComponent<UITable>().repositionNow = true;
	}


	/// <summary>
	/// Clears the award slots when the collected mail is the selected one, and records the id so a
	/// rebuilt row keeps its attachment icon hidden.
	/// </summary>
	public void getMailItem(uint mailid)
	{
		if (mailid == selectId)
		{
			for (int j = 0; j < awardItems.Length; j++)
			{
				awardItems[j].SetValue(null);

			}
		}
		if (mailList.ContainsKey(mailid))
		{
			getMailID.Add(mailid);
			NGUITools.SetActive(mailList[mailid].icon.gameObject, false);
		}
	}



	/// <summary>
	/// Dels the mail.
	/// </summary>
	/// <param name="mailid">Mailid.</param>
	public void DelMail(uint mailid)
	{
		if (mailList.ContainsKey(mailid))
		{
			// DestroyImmediate removes the row at once, so the toggle search below no longer finds
			// it.
			GameObject.DestroyImmediate(mailList[mailid].gameObject);
		}
		mailList.Remove(mailid);

		// If the selected mail was deleted, the first remaining row's toggle is turned on and all
		// the others off.
		if (mailid == selectId)
		{
			UIToggle[] utoggle = mailParant.GetComponentsInChildren<UIToggle>();
			for (int i = 0; i < utoggle.Length; i++)
			{
				if (i == 0)
					utoggle[i].value = true;
				else
					utoggle[i].value = false;
			}

		}

		mailParant.GetComponent<UITable>().repositionNow = true;
		if (GameDataManager.mailData._mail_list.Count == 0)
		{
			NGUITools.SetActive(none, true);
			NGUITools.SetActive(right, false);
			NGUITools.SetActive(left, false);
		}
		else
		{
			NGUITools.SetActive(none, false);
			NGUITools.SetActive(right, true);
			NGUITools.SetActive(left, true);
		}
	}

	/// <summary>
	/// Ons the click del all.
	/// </summary>
	public void OnClickDelAll()
	{
		int click = 0;
		string str = "모든 우편을 삭제하시겠습니까?";
		// After confirmation, mails whose row still shows an attachment icon are skipped and
		// counted, and the rest are sent for deletion; the blocking message appears only if every
		// mail was skipped.
		UIToolTipManager.Instance.ShowSystemTip(str, () =>
		{
			for (int i = 0; i < GameDataManager.mailData._mail_list.Count; i++)
			{
				if (mailList.ContainsKey(GameDataManager.mailData._mail_list[i].id) && mailList[GameDataManager.mailData._mail_list[i].id].icon.gameObject.activeSelf)
				{
					click++;
				}
				else
				{
					GameDataManager.mailData.del_mail(GameDataManager.mailData._mail_list[i].id);
				}
			}
			if (click == GameDataManager.mailData._mail_list.Count)
			{
				string strInfo = "수령하지않은 아이템이 있어, 삭제할 수 없습니다.";
				UIToolTipManager.Instance.ShowPopTipMessage(strInfo, PopTipMsgType.SYSMSG_TYPE_CENTER3);
			}
		}
		, () =>
		{
			return;
		}, "확인", "취소");
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	/// <summary>
	/// Ons the click one key.
	/// </summary>
	public void OnClickOneKey()
	{
		// Requests the items of every mail in the list, whether or not it has attachments.
		for (int i = 0; i < GameDataManager.mailData._mail_list.Count; i++)
		{
			GameDataManager.mailData.get_mail_item(GameDataManager.mailData._mail_list[i].id);
		}
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	/// <summary>
	/// Ons the click del.
	/// </summary>
	public void OnClickDel()
	{
		// selectId must have a row in mailList, or the lookup throws; a selected mail whose
		// attachment icon still shows cannot be deleted.
		if (mailList[selectId].icon.gameObject.activeSelf)
		{
			string str = "수령하지않은 아이템이 있어, 삭제할 수 없습니다.";
			UIToolTipManager.Instance.ShowPopTipMessage(str, PopTipMsgType.SYSMSG_TYPE_CENTER3);
			return;
		}
		string strText = "모든 우편을 삭제하시겠습니까?";
		UIToolTipManager.Instance.ShowSystemTip(strText, () =>
		{
			GameDataManager.mailData.del_mail(selectId);
		}
		, () =>
		{
			return;
		}, "확인", "취소");
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	/// <summary>
	/// Ons the click get.
	/// </summary>
	public void OnClickGet()
	{
		// Asks mailData to collect the items of the selected mail.
		GameDataManager.mailData.get_mail_item(selectId);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	public void OnClickClose()
	{
		ShowPad(false);
	}
}
