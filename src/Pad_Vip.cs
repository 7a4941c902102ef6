/*
 * Shows the player's VIP panel: opening it requests VIP data, and the callback works out whether
 * the level-2 reward was already claimed before the UI is switched between its buy, claim and
 * claimed states. Award slots are built from templateBg and filled with item ids from the client
 * config for the player's camp, sex and carr. The bottom button either starts a shop purchase of
 * the configured VIP item, whose callback uses that item, or sends a claim request for the level-2
 * reward.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;


public class Pad_Vip : PadBase
{
	public GuiBagItem templateBg;
	/// <summary>
	/// 玩家名称
	/// </summary>
	public UILabel name;
	/// <summary>
	/// 状态
	/// </summary>
	public GameObject state;
	/// <summary>
	/// 会员天数
	/// </summary>
	public UILabel day;



	public UILabel btn_get_text;



	public GameObject bottom;
	public GameObject bottom1;
	/// <summary>
	/// 物品
	/// </summary>
	public GameObject itemParent;
	public GuiBagItem[] awardItems;


	/// <summary>
	/// Set only in refreshVipUI and read by UpdateVip, so it keeps its last value when the response
	/// carries no reward list, or carries a non-empty list with no level-2 entry.
	/// </summary>
	bool hasGetaward = false;

	void Awake()
	{
		name.text = PlayerManager.characterInfo.name;
	}

	/// <summary>
	/// Editor helper that rebuilds the five award slots under itemParent 85 units apart, so slot 4
	/// sits at x = 340.
	/// </summary>
	[ContextMenu("creatckbag")]
	public void creatckbag()
	{
		awardItems = null;
		NGUITools.DestroyChildren(itemParent.transform);
		if(awardItems == null || awardItems.Length == 0)
		{
			awardItems = CreateGuiBagItems(itemParent.transform,5,85);
		}
	}

	public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
	{
		
		GuiBagItem[] result = new GuiBagItem[column];
		Vector3 v = Vector3.zero;
		for(int i = 0; i < column; ++i)
		{
			// Each copy is reparented, then given its local position and a unit scale, so the
			// parent's transform does not distort it.
			GameObject obj = GameObject.Instantiate(templateBg.gameObject) as GameObject;
			obj.transform.parent = tf;
			v.x = width * i;
			obj.transform.localPosition = v;
			obj.transform.localScale = Vector3.one;
			obj.transform.GetComponent<GuiBagItem>().Maincreat();
			obj.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
			result[i] = obj.transform.GetComponent<GuiBagItem>();
		}
		
		
		return result;
	}


	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);
		if (isShow)
		{
			UpdateAll();
		}

	}


	public void UpdateAll()
	{
		//做一次访问请求
		GameDataManager.vipInfoData.getVipData(0u,0u,refreshVipUI);
	}

	/// <summary>
	/// Callback passed to getVipData; UpdateVip runs after the reward state is settled, and the
	/// remaining-days label is refreshed only for VIP players.
	/// </summary>
	public void refreshVipUI(vip_info vipdata)
	{
		bool isChanged = GameDataManager.vipInfoData.isVip();
		if (vipdata.fbvip_awd!= null)
		{
			//从等级奖励拿领取状态
			if(vipdata.fbvip_awd.Count>0)
			{
				List<fbvip_awd> awdlist = vipdata.fbvip_awd;
				for (int i = 0; i < awdlist.Count; i++)
				{
					fbvip_awd tempawd = awdlist[i];
					// Only level-2 entries matter; if several exist, the last one decides, and
					// state 2 means claimed while 0 or 1 mean not claimed.
					if(tempawd.lvl != 2u)
					{
						continue;
					}
					//奖励已领取
					if (tempawd.get_state == 2u)
					{
						hasGetaward = true;

					}
					else if (tempawd.get_state == 1u)
					{
						hasGetaward = false;
					}
					else if (tempawd.get_state == 0u)
					{
						hasGetaward = false;
					}
				}
			}
			else
			{
				// With an empty reward list, a VIP player is treated as already claimed, which
				// hides the claim button.
				if (vipdata.vip > 0){
					hasGetaward = true;

				}
			}
		
			
		}
		UpdateVip();
		if (isChanged)
		{
			SetDay();
		}
		
	}
	/// <summary>
	/// 更新UI
	/// </summary>
	public void UpdateVip()
	{

		// VIP players see bottom1 once claimed, otherwise the claim-labelled button with the
		// rewards; non-VIP players get the buy-labelled button and the rewards.
		if (PlayerManager.characterInfo.vip > 0)
		{
			if (hasGetaward)
			{
				NGUITools.SetActive(bottom.gameObject, false);
				NGUITools.SetActive(bottom1.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(bottom.gameObject, true);
				btn_get_text.text = "수락";
				NGUITools.SetActive(bottom1.gameObject, false);
				SetAward();
			}

			NGUITools.SetActive(state, false);
			NGUITools.SetActive(day.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(bottom.gameObject, true);
			btn_get_text.text = "구매";
			NGUITools.SetActive(bottom1.gameObject, false);
			NGUITools.SetActive(state, true);
			NGUITools.SetActive(day.gameObject, false);
			SetAward();
		}
	}

	/// <summary>
	/// 奖励物品
	/// </summary>
	public void SetAward()
	{
		string [] aaArray = LoadConfigManager.clientGeneralConfig.GetClientVipAwd((int)PlayerManager.characterInfo.camp,(int)PlayerManager.characterInfo.sex,PlayerManager.characterInfo.carr);
		// Ids past the end of awardItems are skipped, so with six configured ids and five slots
		// the sixth is never shown.
		if(aaArray == null ) return;
		for(int i = 0; i < aaArray.Length;i++)
		{
			if(awardItems != null && awardItems.Length >= i+1)
			{
				GuiBagItem item = awardItems[i];
				item.SetValue(aaArray[i].ToInt());
			}
		}
	}
	/// <summary>
	/// 会员天数
	/// </summary>
	public void SetDay()
	{
		day.text = "[fff004]잔여 CROWN ：[-]" + GameDataManager.vipInfoData.expireDay;
	}
	/// <summary>
	/// 关闭
	/// </summary>
	public void OnClickClose()
	{
		ShowPad(false);

	}
	public void OnClickBuy()
	{
		
		//普通玩家
		if (!GameDataManager.vipInfoData.isVip())
		{
			uint shopid = LoadConfigManager.clientGeneralConfig.GetVipNeedItm();

            TempShop shop = new TempShop();
            shop.buyType = "shop";
            shop.tpid = shopid;
            shop.npcid = 0;
            shop.mktp = 1;
            shop.buydata = null;
            shop.gift_cid = -1;
            shop.cnt = 1;
            shop.buyCallback = _buyVipCB;
            UIToolTipManager.Instance.ShowShopSecondPad(true, shop);
		}
		else
		{
			//领取奖励
			NetSocket.Request.c2s_get_vip sends = new NetSocket.Request.c2s_get_vip();
			sends.awdtp = 3;
			sends.lvl = 2;
			NetworkManager.ClientHandle.Send(sends);
		}
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1","jm_ty_1",false,true);
	}
	/// <summary>
	/// 继续购买会员
	/// </summary>
	public void ContineBuyVip()
	{
		uint shopid = LoadConfigManager.clientGeneralConfig.GetVipNeedItm();

        TempShop shop = new TempShop();
        shop.buyType = "shop";
        shop.tpid = shopid;
        shop.npcid = 0;
        shop.mktp = 1;
        shop.buydata = null;
        shop.gift_cid = -1;
        shop.cnt = 1;
        shop.buyCallback = _buyVipCB;
        UIToolTipManager.Instance.ShowShopSecondPad(true, shop);
	}
	/// <summary>
	/// Runs after a shop purchase; the configured shop id is used as the bag item id, and the item
	/// is used only if at least one is held.
	/// </summary>
	void _buyVipCB()
	{
		//--需要使用一下道具
		uint shopid = LoadConfigManager.clientGeneralConfig.GetVipNeedItm();
		int itemcount = PlayerManager.bagPacks.GetItemCount((int)shopid);
		if (itemcount > 0)
		{
			GameDataManager.itemData.UseItem((int)shopid,0);
		}
	}
	/// <summary>
	/// 去充值
	/// </summary>
	public void OnClickCharge()
	{
		GUIManager.PadShop.SetCurrentToggle(2);
		GUIManager.PadShop.ShowPad(true);
	}

}
