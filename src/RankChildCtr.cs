/*
 * Fills one row of a rank list from a Variant message and passes its drag and press events to the
 * rank pad. InitChildMessage(Variant) reads entries 0 to 4 of the message and hands them to the
 * typed overload, which draws a medal or rank digits through InitRankIndex. It then enables the
 * operate button only when the row's cid is not the player's and IsThisRankInfoMon returns false.
 * Start assigns operateBtn, so Start must run before InitChildMessage(Variant) is called.
 * OperateFunction opens an action tooltip for the stored name and cid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cross;

public class RankChildCtr : MonoBehaviour
{
	public static int Index = 0;
	public UISprite medal;
	public UILabel name;
	public UISprite camp;
	public UILabel job;
	public UILabel DesText;
	public GameObject operate;
	public UISprite[] rank;
	
	private UIButton operateBtn;
	/// <summary>
	/// Name and cid are kept so OperateFunction can act on this row later.
	/// </summary>
	private string thisName;
	private uint thisCid;
	
	// Use this for initialization
	void Start ()
	{
		
		UIEventListener mUIEventListener = UIEventListener.Get(this.gameObject);
		if(mUIEventListener == null) return;
		
		// Events are passed on with this row's GameObject, so the rank pad handles drag and press
		// for every row.
		mUIEventListener.onDrag = delegate (GameObject o, Vector2 delta) {
			GUIManager.PadRank.OnDragItem(o , delta);
		};
	
		mUIEventListener.onPress = delegate (GameObject o , bool pressed)
		{
			GUIManager.PadRank.OnPressedChild(o , pressed);
		};
		
		operateBtn = operate.GetComponent<UIButton>();
	}
	
	public void InitChildMessage (Variant Msg, bool isOperateActive = true , bool isPvpRank = false)
	{
		// A null message hides the row instead of leaving earlier data visible.
		if(Msg == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		gameObject.SetActive(true);
		
		thisName = Msg._arr[1]["text"]._str;
		thisCid = Msg._arr[1]["cid"]._uint;
		string fontColor = string.Empty;
		// fontcolor is optional; when present it is put in front of entry 4's text.
		if(Msg._arr[4].ContainsKey("fontcolor"))
		{
			fontColor = Msg._arr[4]["fontcolor"]._str;
		}
		InitChildMessage(Msg._arr[0]["text"]._int, thisName, Msg._arr[2]["text"]._int, Msg._arr[3]["text"]._str,fontColor + Msg._arr[4]["text"]._str);
		
		operate.SetActive(isOperateActive);

		if(thisCid == PlayerManager.characterInfo.cid || GUIManager.PadRank.IsThisRankInfoMon((int)thisCid))
		{
			operateBtn.isEnabled = false;
		}
		else
		{
			operateBtn.isEnabled = true;
		}
	}
	
	public void InitChildMessage(int rankIndex , string name_ , int camp_ , string carr_, string text)
	{
		// The rank becomes a zero-padded three-digit name, e.g. 7 gives "007" and 42 gives "042".
		this.gameObject.name = rankIndex.ToString("d3");
		InitRankIndex(rankIndex);
		this.name.text = name_;
		// A camp value of 1 picks one sprite; any other value picks the other.
		this.camp.spriteName = camp_ != 1 ? "邪1" : "正1";
		// Ranks below 4 get the job text wrapped in an NGUI color tag.
		if(rankIndex < 4)
			job.text = "[f2da00]"+carr_+"[-]";
		else
			job.text = carr_;
		
		DesText.text = text;
	}
	
	private void InitRankIndex(int rankIndex)
	{
		// All digit sprites are hidden first, so digits from an earlier rank do not stay visible.
		rank[0].cachedGameObject.SetActive(false);
		rank[1].cachedGameObject.SetActive(false);
		rank[2].cachedGameObject.SetActive(false);

		// Ranks 1 and 2 get their own medal; any other rank up to 3, including 0, gets the third.
		if(rankIndex <= 3)
		{
			medal.cachedGameObject.SetActive(true);
			medal.spriteName = rankIndex == 1 ? "第一名" : (rankIndex == 2 ? "第二名" : "第三名");
		}
		else
		{
			medal.gameObject.SetActive(false);
			if(rankIndex < 10)
			{
				rank[0].cachedGameObject.SetActive(true);
				
				rank[0].cachedTransform.localPosition = Vector3.zero;
				
				rank[0].spriteName = rankIndex.ToString();
			}
			else if(rankIndex < 100)
			{
				// Two digits sit 14 units either side of centre, e.g. 42 puts 4 at -14 and 2 at
				// 14.
				int bit = rankIndex / 10;
				int unit = rankIndex % 10;
				rank[0].cachedGameObject.SetActive(true);
				rank[1].cachedGameObject.SetActive(true);
				
				rank[0].cachedTransform.localPosition = new Vector3(-14f , 0 , 0);
				rank[1].cachedTransform.localPosition = new Vector3(14f , 0 , 0);
				
				rank[0].spriteName = bit.ToString();
				rank[1].spriteName = unit.ToString();
			}
			else
			{
				// Every rank of 100 or more is shown as the digits 1, 0, 0, spaced 28 units apart.
				rank[0].cachedGameObject.SetActive(true);
				rank[1].cachedGameObject.SetActive(true);
				rank[2].cachedGameObject.SetActive(true);
				
				rank[0].cachedTransform.localPosition = new Vector3(-28f , 0 , 0);
				rank[1].cachedTransform.localPosition = Vector3.zero;
				rank[2].cachedTransform.localPosition = new Vector3(28f , 0 , 0);
				
				rank[0].spriteName = "1";
				rank[1].spriteName = "0";
				rank[2].spriteName = "0";
			}
		}
	}
	
	public void OperateFunction()
	{
		if(thisCid == PlayerManager.characterInfo.cid)
			return;

		List< UIToolTipManager.TipsEnum > list = new List<UIToolTipManager.TipsEnum> ();
		// cloakInfo heads the list only when rank type index 1 is selected.
		if (GUIManager.PadRank._uintCurSelectedRankTypeIndex == 1) {
			list.Add(UIToolTipManager.TipsEnum.cloakInfo);
		}
		list.Add(UIToolTipManager.TipsEnum.lookInfo);
		list.Add(UIToolTipManager.TipsEnum.privateChat);
		list.Add(UIToolTipManager.TipsEnum.addFriend);
		list.Add(UIToolTipManager.TipsEnum.addTeam);
		
		// The toggle is read now so the callback can restore it and show the pad again.
		string selectToggleName = GUIManager.PadRank.GetCurToggle ();
		UIToolTipManager.Instance.ShowCheckTip(list , NGUIText.StripSymbols(thisName) , thisCid , true , ()=>{
			GUIManager.PadRank.SetCurToggle(selectToggleName);
			GUIManager.PadRank.ShowPad(true);
		});
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
}
