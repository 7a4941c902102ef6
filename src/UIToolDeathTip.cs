/*
 * Shows the death panel with a respawn countdown and the VIP respawn count, and decides how a
 * confirmed respawn is paid for. Enabling the object sends c2s_get_vip, and ShowMsg takes the
 * s2c_get_vip_res reply, stores the respawn count and schedules AutoBrith ten seconds later.
 * Show(sure, cancel) opens the panel and stores the callbacks that OnClickSure and OnClickCancel
 * run. A confirm runs the sure callback when VIP respawns remain or the bag holds the item
 * configured for the "live" feature. Otherwise it opens the shop for that item.
 */
using UnityEngine;
using System;
using NetSocket.Request;

public class UIToolDeathTip : MonoBehaviour {
	public UILabel vipLabTex;
	public UILabel reBrithLabTex;
	public UILabel deathLabTex;
	public UIButton closeBtn;
	public UIButton dzBtn;
	public UIButton hcBtn;
	public UIButton vipBtn;
	/// <summary>
	/// Absolute server time, in seconds, at which the respawn countdown ends; Update does nothing
	/// while it is zero or negative.
	/// </summary>
	public long tmLong;
	/// <summary>
	/// Respawn count from the last VIP reply, zero when the reply had no VIP data; read by
	/// AutoBrith and OnClickSure.
	/// </summary>
	uint vipNum;
	/// <summary>
	/// Set to true when a confirm without VIP respawns had to open the shop, and false when such a
	/// confirm found the bag item or the panel was cancelled.
	/// </summary>
	public bool bolDeal;
	
	event Action ActionOnSure;
	event Action ActionOnCancel;
	
	public void OnClickClosePanel(){
		Show(false);
	}
	
	public void OnClickDzPanel(){
		UrlTrigger.Linkfun("openui_smithy");
	}
	
	public void OnClickHcPanel(){
		UrlTrigger.Linkfun("openui_compose");
	}
	
	public void OnClickVipPanel(){
        GUIManager.PadShop.SetCurrentToggle(3);
        GUIManager.PadShop.ShowPad(true);

	}
	
	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
        // Hiding the panel always gives the joystick back; showing it leaves the joystick as it
        // is.
        if (!isShow)
        {
            GUIManager.Instance.ShowJoyStick(true);
        }
	}

    void OnEnable()
    {
        c2s_get_vip Msg = new c2s_get_vip();
        NetworkManager.ClientHandle.Send(Msg);
    }

	/// <summary>
	/// 重生倒计时
	/// </summary>
	void Update(){
		if(tmLong>0){
			// cur_server_tm is in milliseconds, so tmLong is compared as an absolute server time
			// in seconds. A time already passed counts as 0 left.
			long nowTime = NetSocket.Connection.cur_server_tm/1000;
			string strlab = UIUtility.get_time((UInt32)Math.Max(0L, tmLong-nowTime), true);
			String fullStr = SystemManager.database.GetLanguagePark("deathTip","rebrithLab");
			// Only a formatted time with at least three colon-separated parts shows its third
			// part; otherwise the countdown is treated as over and the panel hides itself.
			string[] t = strlab.split(":");
			if(t.Length > 2){
				reBrithLabTex.text = DebugTrace.Printf(fullStr,t[2]+"초");
			}
			else{
				Show(false);
				reBrithLabTex.text = DebugTrace.Printf(fullStr,"0초");
			}
		}
	}

    public void ShowMsg(s2c_get_vip_res msg)
    {
        String fullStr = SystemManager.database.GetLanguagePark("deathTip", "vipLab");
        if (null != msg.vip_data)
        {
            vipLabTex.text = DebugTrace.Printf(fullStr, msg.vip_data.respawn + "/5");
            vipNum = msg.vip_data.respawn;
        }
        else
        {
            vipLabTex.text = DebugTrace.Printf(fullStr, "0/5");
            vipNum = 0;
        }

        // Each VIP reply schedules one AutoBrith run ten seconds later, whether or not the player
        // has acted by then.
        Invoke("AutoBrith", 10f);
    }

    void AutoBrith()
    {
        // Runs only when the auto-respawn setting is on, and then confirms under the same
        // conditions OnClickSure uses to respawn, so it never reaches the shop path.
        if (GameDataManager.systemData != null && GameDataManager.systemData._autoData["autoRespawn"]._bool)
        {
            if (vipNum > 0)
            {
                OnClickSure();
            }
            else {
                foreach (var itemData in PlayerManager.bagPacks.BagItemPackIndexs)
                {
                    if (itemData.Value.info.tpid == LoadConfigManager.clientGeneralConfig.get_itemId_byFeatures("live"))
                    {
                        OnClickSure();
                        break;
                    }
                }
            }
        }            
    }

    public void valueRefresh()
    {
        String fullStr = SystemManager.database.GetLanguagePark("deathTip", "vipLab");        
        deathLabTex.text = DebugTrace.Printf(fullStr, string.Empty);
    }

	// 显示confirmWindow
	/// <param name="sure">Sure.点击确定按钮之后</param>
	/// <param name="cancel">Cancel.点击取消按钮之后</param>
	public void Show(Action sure,Action cancel)
	{
		Show(true);
		
		// A null argument leaves the previously stored callback in place, and a non-null one
		// replaces it rather than adding to it, so Show(a, null) after Show(b, c) keeps c as the
		// cancel action.
		if (sure != null)
		{
			ActionOnSure = null;
			ActionOnSure += sure;
		}
		
		if (cancel != null)
		{
			ActionOnCancel = null;
			ActionOnCancel += cancel;
		}
	}

	public void OnClickSure()
	{
		// With no stored sure callback, only the control position reset and the click sound
		// happen. VIP respawns are not counted down here; vipNum changes only with the next VIP
		// reply.
		if(ActionOnSure != null)
		{
			if (vipNum > 0)
			{
				ActionOnSure();
				Show(false);
			}
			else {
				Boolean isBuy = true;
				// Scans every bag entry for the item id configured under the "live" feature; the
				// first match respawns, and no match sends the player to the shop.
				foreach (var itemData in PlayerManager.bagPacks.BagItemPackIndexs)
				{
					if (itemData.Value.info.tpid == LoadConfigManager.clientGeneralConfig.get_itemId_byFeatures("live"))
					{
						ActionOnSure();
						Show(false);
						isBuy = false;
						break;
					}
				}
				if(isBuy){
					OnClickBuy();
					bolDeal = true;
				}
				else{
					bolDeal = false;
				}
			}
		}
		
		((MonoBehaviour)GUIManager.Instance.controlmanager).transform.localPosition = new Vector3(0, 0, 0);

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
	
	public void OnClickCancel()
	{
		Show(false);
		((MonoBehaviour)GUIManager.Instance.controlmanager).transform.localPosition = new Vector3(0, 0, 0);
		// bolDeal is cleared before the cancel callback runs, so the callback sees it as false.
		bolDeal = false;
		if(ActionOnCancel != null)
		{
			ActionOnCancel();
		}

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	/// <summary>
	/// Opens the shop's second pad for the "live" feature item with gift_cid -1; it does not
	/// respawn by itself.
	/// </summary>
	public void OnClickBuy()
	{
        TempShop itmData = new TempShop();
        itmData.buyType = "shop";
        itmData.tpid = LoadConfigManager.clientGeneralConfig.get_itemId_byFeatures("live");
        itmData.mktp = 1;
        itmData.gift_cid = -1;

        UIToolTipManager.Instance.ShowShopSecondPad(true, itmData);

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

    public void OnClickBirth()
    {
        // Sends the respawn request straight to PlayController, without the stored callbacks or
        // the VIP and bag checks.
        PlayController.Instance.SendRespawnMessage(1, 1);        
    }

}
