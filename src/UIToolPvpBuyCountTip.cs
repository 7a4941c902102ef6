/*
 * Runs a dialog for buying extra challenge attempts with diamonds. SetMsg must run before
 * Show(true), because SetPanel writes oneYb and _buyitemMax into the description and uses them for
 * the total price. Every quantity change (plus, max, minus, typed input or Submit) rewrites the
 * input field and calls SetPrice again. OnClickBuy sends the request and raises the
 * AddCountClicked flag for a limited time. refreshMaxChallengeTimes shows a confirmation only
 * while that flag is up, then passes the new counts to the activity hall panel.
 */
using UnityEngine;
using Mogo.Util;

public class UIToolPvpBuyCountTip : MonoBehaviour {
    public UILabel ItemName;
    public UILabel itemdesc;
    public UILabel Price;
    public UIInput num;
    public UILabel moneytypetxt;
    public UISprite moneytype;

    private uint oneYb;
    private uint count;
    /// <summary>
    /// Upper bound for count. It stays 1 until SetMsg replaces it with the number of purchases
    /// left.
    /// </summary>
    private uint _buyitemMax = 1;
    private int _buyCount;

    /// <summary>
    /// Handle of the timer that clears AddCountClicked. 0 means no timer is pending.
    /// </summary>
    private uint AddCountClickedTimer;
    /// <summary>
    /// True from a purchase request until its reply arrives or the timer runs out. It decides
    /// whether refreshMaxChallengeTimes shows the purchase message.
    /// </summary>
    private bool AddCountClicked;

    void Start() {
    }

    void Awake() {
	}

	public void Show(bool isShow) {
        if (isShow) {
            SetPanel();
        } else {
            Clear();
            gameObject.SetActive(false);
        }
    }

    private void SetPanel() {
        // Each opening starts the quantity at 1.
        count = 1;

        SetName();
        SetDesc();
        SetCount();
        SetPrice();

        gameObject.SetActive(true);
    }
    public void SetMsg(uint yb , uint maxCount , int buyCount){
            _buyCount = buyCount;
            oneYb = yb;
            // The result is unsigned, so buyCount should not exceed maxCount. Example: maxCount 5
            // and buyCount 2 leave 3 purchases.
            _buyitemMax = maxCount - (uint)_buyCount;
    }

    protected uint getItemPrice() {
        uint rPrice = 0;

        return rPrice;
    }

	/// <summary>
	/// Keeps the typed value in the range 1.._buyitemMax. With a maximum of 3, typing 0 becomes 1
	/// and typing 7 becomes 3.
	/// </summary>
	public void OnInputChange() {
		if(UIInput.current.value.ToInt() <= 0){
			UIInput.current.value = "1";
		}
		if(UIInput.current.value.ToInt() > _buyitemMax){
			UIInput.current.value = _buyitemMax.ToString();
		}
        count = UIInput.current.value.ToUint();
        SetPrice();
    }
    /// <summary>
    /// Set Tip Name
    /// </summary>
    private void SetName() {
        ItemName.text = "도전횟수";
    }

    /// <summary>
    /// Set Tip Description
    /// </summary>
    private void SetDesc() {
        itemdesc.text = "\n[ff0000]" + oneYb +"다이아 [-]구매 시 1회 도전 가능, 추가로[00ff00]" + _buyitemMax + "회가능[-]";
    }

    /// <summary>
    /// Set Tip Price
    /// </summary>
    private void SetPrice() {

        string sPrice = string.Empty;
        // The total is count times oneYb, for example 3 × 20 = 60. It turns red when the player's
        // yb is below it and white otherwise.
        if (PlayerManager.characterInfo.yb < (count * oneYb))
		{
			sPrice = "[ff0000]" + (count * oneYb) + "[-]";
        }
		else{

			sPrice = "[ffffff]" + (count * oneYb) + "[-]";
		}
        moneytype.spriteName = "元宝";
        moneytypetxt.text = "다이아";
        Price.text = sPrice;
    }

    /// <summary>
    /// Set Count
    /// </summary>
    private void SetCount() {
        num.value = count.ToString();
    }

    /// <summary>
    /// On Click -->num Add
    /// </summary>
    public void OnClickAdd() {
        // The quantity stops at _buyitemMax, but the click sound plays even when the count does
        // not change.
        if (count < _buyitemMax) {
            count++;
            SetCount();
            SetPrice();
        }

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    public void OnClickAddMax() {
        count = _buyitemMax;
        SetCount();
        SetPrice();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }


    /// <summary>
    /// On Click -->num Minus
    /// </summary>
    public void OnClickMinus() {
        // The quantity never drops below 1. Unlike OnClickAdd, the sound only plays when the count
        // actually changes.
        if (count > 1) {
            count--;
            SetCount();
            SetPrice();

            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
    }

    /// <summary>
    /// Buy Items
    /// </summary>
    public void OnClickBuy() {
        // buyItems hides the tooltips before the balance check. When the balance is short, the
        // dialog is already closed, the popup appears and no request is sent.
        buyItems();

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        if (PlayerManager.characterInfo.yb < (count * oneYb))
		{
			UIToolTipManager.Instance.ShowPopTipMessage("보유GOLD가 부족합니다.", PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
         _onAddCount();
    }

	public void refreshMaxChallengeTimes(NetSocket.Request.s2c_olarena_ladder data)
	{
        // Cancels the pending timer so it cannot clear the flag of a later purchase.
        if (AddCountClickedTimer != 0)
        {
            FrameTimerHeap.DelTimer(AddCountClickedTimer);
            AddCountClickedTimer = 0;
        }

	    if(AddCountClicked)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(count + "회의 도전기회를 구입，" + (count * oneYb) + "다이아 사용하셨습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }

        AddCountClicked = false;

	    GUIManager.ActivityHallPanel.SetChallengeTimes((int)data.cawdcnt, (int)data.buycnt);
	}

    private void _onAddCount() {
        AddCountClicked = true;
        // If no reply arrives before this timer fires, the flag drops and a later refresh updates
        // the counts without showing the purchase message.
        AddCountClickedTimer = FrameTimerHeap.AddTimer(1000, 0, () =>
        {
            AddCountClicked = false;
            AddCountClickedTimer = 0;
        });

        GameDataManager.activityData.SendChargeTimes(count);
    }
    public void Submit() {

        try {
            // Convert throws on non-numeric, negative or out-of-range text. In that case count and
            // the display stay as they were. This path does not clamp against _buyitemMax.
            count = System.Convert.ToUInt32(num.value);

        } catch {
            return;
        }

        SetCount();
        SetPrice();
    }

    //close buy item
    public void closeBuyitem() {
        UIToolTipManager.Instance.SetToolTipsHide();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }



    //clear
    private void Clear() {

    }

    //buy items
    protected void buyItems() {
        closeBuyitem();
    }

	/// <summary>
	/// 检验仙盟 积分   声望等等是不是足够
	/// </summary>
	/// <param name="yb">Yb.</param>
	public bool checkYbEnough(int yb,int mktp = 0)
	{
        // mktp chooses which balance to compare against: 7 uses bndyb, 8 uses shoppt, 9 uses
        // lotexpt and 3 uses hexp. These four cases return without a popup. Any other value,
        // including the default 0, checks yb and shows the popup when it is short.
        if (mktp == 7)
        {
            int bnd = (int)PlayerManager.characterInfo.bndyb;
            return bnd >= yb;
        }
        if(mktp == 8)
        {
            int shop = PlayerManager.characterInfo.shoppt;
            return shop >= yb;
        }
        if (mktp == 9)
        {
            int lot = PlayerManager.characterInfo.lotexpt;
            return lot >= yb;
        }
        if (mktp == 3)
        {
            int pt = PlayerManager.characterInfo.hexp;
            return pt >= yb;
        }

		if (PlayerManager.characterInfo.yb < yb) {
			string str = SystemManager.database.GetLanguagePark ("firstcharge", "notenoughmoney");

			UIToolTipManager.Instance.ShowPopTipMessage ("충전없이는 강해지기 힘들텐데？", PopTipMsgType.SYSMSG_TYPE_RB1);
			return false;
		}


		return true;
	}



}
