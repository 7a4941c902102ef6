/*
 * Shows the first-recharge reward pad, which opens only while the first-charge reward is
 * unclaimed. Each opening fills the reward slots from config rows chosen by the player's camp,
 * class and sex, and picks the button sprite. The same getTcyb() > 0 test decides both the sprite
 * and what the button does: fire the "getgift" event, or open the shop on tab 2. The background
 * texture is loaded when the pad is enabled and released when it is disabled. CreatModel clones a
 * display model, but only for the local player's controller.
 */
using UnityEngine;
using System.Collections.Generic;
using IgaworksUnityAOS;
using Cross;

public class FirstRecharge : PadBase
{
	public UITexture FirstBG;

	public Transform ShowItems; //奖励显示区域

	public Transform ModelTrans; // 展示模型trans

	public Transform modelWorld; //模型的world

	public UISprite BtnText;

	private GuiBagItem[] FirstGifts;

	private Transform coreModel;

	/// <summary>
	/// Starts true. The first opFstCharge creates the slot objects under ShowItems and clears it,
	/// so later openings refill the same FirstGifts instead of creating slots again.
	/// </summary>
	private bool _isfst = true;

	//显示ui设置背景
	protected override void OnEnable ()
	{
		base.OnEnable ();
		// Loaded by key through a callback on every enable. OnDisable unloads the same key, so
		// loads and unloads come in pairs.
		LuaHelper.LoadTexture ("scbg", _setBG);
	}

	protected override void OnDisable()
	{
		base.OnDisable ();
		LuaHelper.UnloadObject ("scbg");
	}

	protected void _setBG (Texture2D txt)
	{
		if (txt != null) {
			FirstBG.mainTexture = txt;
		}
	}

	//重写父类方法
	public override void ShowPad (bool isShow)
	{
		if (isShow) {
			IgaworksUnityPluginAOS.Adbrix.retention ("menu_system_charge");
			// If the reward is already claimed, base.ShowPad is never called, so the pad stays
			// hidden and only a quick tip with duration 5.0 is shown.
			if (!GameDataManager.cardData.IsFirstChargeGet ()) { 
				base.ShowPad (isShow);
				opFstCharge ();
			} 
			else {
				UIToolTipManager.Instance.ShowQuickTip("첫충전 보상을 이미 수령하였습니다.", 5.0f);
			}		
		} 
		else {
			base.ShowPad (isShow);
		}
	}

	//创建展示模型
	protected void CreatModel (BaseController role)
	{
		// Skips any controller but the local player's. It removes everything under ModelTrans,
		// clones modelWorld's first child there, and applies a fixed offset, a 185x scale and a
		// 180° turn about Y. Layer 23 is set on the clone and all of its children.
		if (role != null && role.IID == PlayerManager.characterInfo.iid) {
			NGUITools.DestroyChildren (ModelTrans);
			Transform coptrans = modelWorld.GetChild (0);
			coreModel = Transform.Instantiate (coptrans) as Transform;

			coreModel.parent = ModelTrans;
			coreModel.localPosition = new Vector3 (0, 0, -55);
			coreModel.localScale = Vector3.one * 185;
			coreModel.localRotation = Quaternion.Euler (0, 180, 0);
			NGUITools.SetLayer (coreModel.gameObject, 23);
			NGUITools.SetChildLayer (coreModel, 23);
		} 
		else {
			return;
		}
	}

	//动态创建物品 
	private void SetItems (List<Variant> items)
	{
		if (items.Count > 0) {
			for (int i = 0; i < 4; i++) {
				FirstGifts [i].SetValue ((int)items [i]["tpid"]);
			}
		}
	}

	//关闭窗口
	public void Close ()
	{
		ShowPad (false);
	}
		
	//近来剩余资金界面
	public void OnClickReceive ()
	{
		// This is the same test _setRechargeBtn uses, so the "lqan" sprite goes with claiming the
		// gift and "scan" with opening the shop.
		if (GameDataManager.cardData.getTcyb () > 0u) {
			GameDataManager.cardData.eventFstChargeCB ("getgift");
		} 
		else {
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);

			GUIManager.PadShop.SetCurrentToggle (2);
			GUIManager.OpenWindow (open_window_type.ShopPanel, true);
		}
	}

	//获取充值奖励
	protected List<Variant> getFirstChargeAwdItems ()
	{
		//查表返回对应的数据
		RoleInfo _role = PlayerManager.characterInfo;
		return LoadConfigManager.clientGeneralConfig.GetFirstChargeAwdItems (_role.camp, _role.carr, _role.sex);
	}

	//点开充值界面的时候
	private void opFstCharge ()
	{
		if (_isfst) {
			if (ShowItems.childCount >= 0) {
				List<Variant> _ItemData = getFirstChargeAwdItems ();
				// The slot count is the config row count minus 2, laid out horizontally, centred,
				// with spacing 93; for example, 6 rows give 4 slots.
				FirstGifts = GuiBagItemTools.instance.CreateGuiBagItems (ShowItems, _ItemData.Count - 2, 93, BagItemDiret.horizontal, BagItemStartingPoint.center);
				SetItems (_ItemData); 
			}
			_isfst = false;
		} 
		else {
			List<Variant> _ItemData = getFirstChargeAwdItems ();
			SetItems (_ItemData); 
		}
		_setRechargeBtn ();
	}

	private void _setRechargeBtn ()
	{
		if (GameDataManager.cardData.getTcyb () > 0u) {
			if (BtnText != null) {
				BtnText.spriteName = "lqan";
			}
		} else {
			if (BtnText != null) {
				BtnText.spriteName = "scan";
			}
		}
	}
}
