/*
 * Confirmation tooltip for buying one auction item. Show renders the item's quality-colored name,
 * count and price and keeps the auc_itm. OnClickBuy compares the player's yb with that price, then
 * either shows a not-enough message and closes, or sends c2s_buy_auc_itm, hides the panel and
 * reports an Adbrix retention event.
 */
using UnityEngine;
using System;
using NetSocket.Request;

public class UIToolMarketBuy : MonoBehaviour {
	public GuiBagItem gbi;
	public UILabel labName;
	public UILabel labCnt;
	public UILabel labPrice;
	
	/// <summary>
	/// Last item passed to Show with isShow true; Show(false) leaves it in place, and OnClickBuy
	/// reads it.
	/// </summary>
	private auc_itm aucItm;
	
	public void Show(auc_itm auc,bool isShow)
	{
		if(isShow){
			aucItm = auc;
			BagItem item = BagItem.Create(BagItemType.Generic);	
			item.Init((BaseItemInfo)auc.itm);
			item.posType = PositionType.None;
		
			labName.text = UIUtility.GetItemColorbyQual((int)item.info.qual) + item.itemName;
	        labCnt.text = auc.itm.cnt.ToString();
			labPrice.text = auc.yb.ToString();
			gbi.SetValue(item);
		}

		gameObject.SetActive(isShow);
	}
	
	public void OnClickClose(){
		gameObject.SetActive(false);
        UIToolTipManager.Instance.SetToolTipsHide();
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
	
	public void OnClickBuy(){
		if(PlayerManager.characterInfo.yb < aucItm.yb)
		{
			UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("growthfund","yb"),
					PopTipMsgType.SYSMSG_TYPE_RB1);
			OnClickClose();
		}
		else
		{
			buy_auc_itm(aucItm.cid, aucItm.itm.id, 0);
			gameObject.SetActive(false);
			UIToolTipManager.Instance.SetToolTipsHide();
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("exchange_buy");
		}
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    
    public void buy_auc_itm(UInt32 cid, UInt32 itmid, UInt32 auctp = 0)      //购买拍卖物品
    {
        c2s_buy_auc_itm Msg = new c2s_buy_auc_itm();
        Msg.cid = cid;
        Msg.itmid = itmid;
        // OnClickBuy always passes auction type 0.
        Msg.auctp = auctp;
        NetworkManager.ClientHandle.Send(Msg);

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
}
