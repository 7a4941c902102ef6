using UnityEngine;

/// <summary>
/// The marriage screen: the couple page (ToMarry), the proposal page (GetMarry), the answer page
/// of a proposal received, and the divorce choice. Page buttons report to it by event name.
/// </summary>
public class MarryPanel : PadBase
{
	/// <summary>
	/// The divorce choice (opened from the HUD's marriage notice).
	/// </summary>
	public class DivorcePage : MonoBehaviour
	{
		public void OpenDivorceSelect()
		{
			gameObject.SetActive(true);
		}
	}

	public GameObject ToMarryPage;
	public GetMarry _getMarryPage;
	public GameObject AskPage;
	public DivorcePage _toDivorce;
	public GameObject friendComBox;
	public GameObject lovers_logs;

	/// <summary>
	/// Page shown: 0 couple, 1 proposal, 2 answer.
	/// </summary>
	public int page;

	public override void ShowPad(bool isShow, int index)
	{
		page = index;
		ToMarryPage.SetActive(index == 0);
		_getMarryPage.gameObject.SetActive(index == 1);
		AskPage.SetActive(index == 2);
		ShowPad(isShow);
	}

	/// <summary>
	/// Proposal page: shows or hides the friend chooser.
	/// </summary>
	public void setFriendComBoxInfo(bool show)
	{
		friendComBox.SetActive(show);
	}

	/// <summary>
	/// A page's answer: "proposal" (the friend chosen), "Agree"/"Refuse" (a proposal received).
	/// Either way the page it came from is done.
	/// </summary>
	public void _onEvtBack(string evt, object data)
	{
		if (evt == "Agree" || evt == "Refuse")
		{
			AskPage.SetActive(false);
		}
		else if (evt == "proposal")
		{
			setFriendComBoxInfo(false);
		}
	}

	/// <summary>
	/// The couple page's buttons: "btn_lovers_logs" opens the log; the others close the page's
	/// choice.
	/// </summary>
	public void marryInfoEventCallBack(string evt, object data)
	{
		lovers_logs.SetActive(evt == "btn_lovers_logs");
	}

	/// <summary>
	/// Stones were bought: the couple page shows its level again.
	/// </summary>
	public void setMarryStone()
	{
		isUpdata();
	}

	/// <summary>
	/// The couple page is redrawn (after an upgrade or a purchase).
	/// </summary>
	public void isUpdata()
	{
		if (IsShow() && page == 0)
		{
			ToMarryPage.SetActive(false);
			ToMarryPage.SetActive(true);
		}
	}
}
