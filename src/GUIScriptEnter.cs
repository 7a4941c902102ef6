/*
 * Runs the checks before a player enters a level and then sends the entry request. ToEnterScript
 * first stores the request in _tmpData, which later callbacks read through to_lvl. It then runs
 * the cost checks in order: gold cost, item cost, optional purchase, the team requirement and
 * finally missing cost items. A check that shows a confirmation dialog returns true, which stops
 * the flow. Entry then happens only when the dialog's callback runs. If no check intervenes,
 * to_lvl enters the level at once.
 */
using UnityEngine;
using Cross;
using NetSocket.Request;

public class GUIScriptEnter : PadBase
{
    public const int SINGLE = 0;
    public const int MULTI = 1;

    private uint _id=0;
    private uint _npcid=0;
    private uint _showtype=0;
    private int _curlvl = 1;
	/// <summary>
	/// This is shared state between ToEnterScript and the deferred to_lvl calls. A newer
	/// ToEnterScript overwrites it before an older dialog is confirmed.
	/// </summary>
	private Variant _tmpData=new Cross.Variant();

	/// <summary>
	/// _curlvl is never reassigned in this class, so the difficulty passed here stays 1.
	/// </summary>
	public void EnterScript( uint id_test, uint npcid_test) {
		ToEnterScript(id_test, (int)npcid_test, _curlvl);
	}
	public void EnterScript_Ladder(uint ltpid, int npcid, int _curdif, int rank) {
		// Ladder entries forward rank, and isOffline is false, so the missing-item check below
		// still applies.
		ToEnterScript (ltpid, npcid, _curdif, false, false, rank);
	}
	/***
	 * rank > 0 : 为挑战天下第一副本战报的跳转参数
	 **/
    public void ToEnterScript(uint ltpid, int npcid=0, int diff = 1, bool buy_enter_lvl = false, bool isOffline = false, int rank = -1)
    {
        // Every parameter is stored before any check runs, so to_lvl can rebuild the request from
        // _tmpData after a dialog callback.
        _tmpData["rank"] = rank;
		_tmpData["ltpid"] = ltpid;
		_tmpData["npcid"] = npcid;
		_tmpData["diff"] = diff;
        _tmpData["buy_enter_lvl"] = buy_enter_lvl;

        Variant levelconfdata = LoadConfigManager.svrLevelConfig.get_level_data(ltpid);
        // A level with no server config cannot be entered, and the call quietly does nothing.
        if (levelconfdata == null) return;

		// 判断难度等级与关卡匹配 
		foreach (Variant data in levelconfdata["diff_lvl"]._intDct)
		{
			// An entry whose lvl is not the asked difficulty returns with "not_match".
			if (data.ContainsKey("lvl") && (int)data["lvl"] != diff)
			{
				string str = SystemManager.database.GetLanguagePark("scriptenter", "not_match");
				UIToolTipManager.Instance.ShowPopTipMessage(str, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
				return;
			}
		}


		//元宝
		if (costtp_to_lvl(ltpid, levelconfdata["lmtp"]._uint32, (uint)diff, buy_enter_lvl)) return;
		
		//消耗道具
		if (costitm_to_lvl(ltpid, levelconfdata["lmtp"]._int32)) return;

		//购买
		if (buy_enter_lvl && buy_to_lvl((int)ltpid, levelconfdata["lmtp"]._int32, diff)) return;

		// For team dungeons (lmtp 2), this branch stops entry with the "teamNeed" create-team
		// prompt when selfHasTeam is false.
		if (levelconfdata["lmtp"]._int32 == 2) 
		{
			if (!GameDataManager.teamData.selfHasTeam)
			{
				string str = SystemManager.database.GetLanguagePark("scriptenter", "teamNeed");
				UIToolTipManager.Instance.ShowDialogTip(str, GUIManager.Teampanel.creatTeam);
				return;
			}
            // Once the player has a team, the team's existing level record decides what happens.
            // The leader and the members get different prompts.
            var lvldata = GameDataManager.levelData.get_lvl_llid(ltpid);
			if (lvldata == null)
			{
                // 没找到关卡
				if (!GameDataManager.teamData.isLeader)
				{
					string str = SystemManager.database.GetLanguagePark("scriptenter", "not_created");
					UIToolTipManager.Instance.ShowPopTipMessage(str, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
				}
				else
				{
					string str = SystemManager.database.GetLanguagePark("scriptenter", "to_created");
					UIToolTipManager.Instance.ShowPopTipMessage(str, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
				}
				return;
			}
		}

		msg_lvls lvl = GameDataManager.levelData.get_lvl_llid(levelconfdata["tpid"]._uint32);
        Variant diff_lvl_cost = GetDiffCost(diff, levelconfdata["diff_lvl"]);
        // This check is skipped when the entry is offline or the chosen difficulty lists no cost
        // items.
        if (diff_lvl_cost.Count > 0 && !isOffline)
        {
            uint buy_tpid = 0;
            foreach (uint tpid in diff_lvl_cost._arr) 
            {
                uint count = PlayerManager.bagPacks.pkg_get_item_count_bytpid(tpid);
                // The first item the bag has none of decides the outcome. Example: costs [101,
                // 202] with 101 held and 202 absent give buy_tpid 202.
                if (count <= 0 && tpid > 0)
                {
                    buy_tpid = tpid;
                    break;
                }
            }
            if (buy_tpid > 0)
            {
                var itemdata = PlayerManager.bagPacks.GetItemDataBytpid(buy_tpid);
                // When the bag has no item data for the missing item, a one-unit shop purchase pad
                // opens. Entry stops in both branches.
                if (itemdata == null)
                {
                    TempShop tmpdata = new TempShop();
                    tmpdata.buyType = "shop";
                    tmpdata.tpid = buy_tpid;
                    tmpdata.npcid = 0;
                    tmpdata.mktp = 1;
                    tmpdata.gift_cid = -1;
                    tmpdata.cnt = 1;
                    tmpdata.buydata = null;
                    UIToolTipManager.Instance.ShowShopSecondPad(true, tmpdata);
                    return;
                }
                return;
            }        
        }

        to_lvl();
	}
    
    /// <summary>
    /// Collects the tpid of every expenditm entry and then every reqitm entry, taken from the first
    /// cost record of diffArr[lvl]. Example: expenditm [{tpid:101}] and reqitm [{tpid:202}] give
    /// [101, 202]. If the difficulty or its cost is missing, the result is an empty Variant.
    /// </summary>
    public Variant GetDiffCost(int lvl, Variant diffArr)
    {
        Variant costData = new Variant();
        if (diffArr != null && diffArr[lvl] != null) 
        {
            Variant diffData = diffArr[lvl];
            // cost
            if (diffData.ContainsKey("cost")) 
            {
                // 一次进入
                costData = new Variant();
                var costItem = diffData["cost"][0];
                // expenditm
                if (costItem.ContainsKey("expenditm"))
                {                                      
                    foreach (var itemcost in costItem["expenditm"]._arr)
                    {
                        costData.pushBack(itemcost["tpid"]);
                    }
                }
                // reqitm
                if (costItem.ContainsKey("reqitm"))
                {
                    foreach (var itemcost in costItem["reqitm"]._arr)
                    {
                        costData.pushBack(itemcost["tpid"]);
                    }
                }
            }
        }
        return costData;
    }

	/// <summary>
	/// Shows a gold-cost confirmation once no free entries remain. It returns false when free
	/// entries remain or when UIUtility has no cost data, so the caller moves on to the next check.
	/// </summary>
	private bool costtp_to_lvl(uint tpid, uint lmtp,uint diff = 1, bool buy_enter_lvl = false)
	{
        int cnt = (int)GameDataManager.playerEnterData.GetLevelCntInfo(tpid, (int)diff)["free_cnt"];
		if (cnt > 0) 
		{
			return false;
		}
		Variant costdata = UIUtility.GetLevelCostTp(tpid, diff);
		if (costdata == null) 
		{
			return false;
		}
		uint costTp =0;
		costTp = costdata["cost_tp"];
		string lvlName = SystemManager.database.GetLanguagePark("levelName", tpid.ToString()); //#数据表vworld#
		string temp_str = SystemManager.database.GetLanguagePark("scriptenter", "costtpToLvl");
		Variant level_config = LoadConfigManager.svrLevelConfig.get_level_data(tpid);

		// The default price text comes from the cost data. A purchasable level replaces it with
		// its configured gold price.
		string str = costdata["str"];
		if (level_config.ContainsKey("canbuy_enter_lvl_conf"))
		{
			int costtp = (int)level_config["canbuy_enter_lvl_conf"][0]["costyb"];
			if (level_config["canbuy_enter_lvl_conf"][0].ContainsKey ("level_sell_plan_id")) {
				// The plan price is looked up by purchase index. Example: buycnt 3, vipbuycnt 2, a
				// VIP player and cnt 4 give origin_buy_cnt 6, so index 2 is passed.
				uint origin_buy_cnt = 1 + level_config["canbuy_enter_lvl_conf"][0]["buycnt"]._uint;
				if (PlayerManager.characterInfo.isVip) {
					origin_buy_cnt = 1 + level_config["canbuy_enter_lvl_conf"][0]["vipbuycnt"]._uint + level_config["canbuy_enter_lvl_conf"][0]["buycnt"]._uint;				
				}
				costtp = (int)LoadConfigManager.svrGeneralConfig.get_plan_buy_cnt (tpid, origin_buy_cnt - costdata["cnt"]._uint, 1, 1);
			}
			
			str = DebugTrace.Printf(SystemManager.database.GetLanguagePark("common", "yb"), costtp.ToString());
		}
		temp_str = DebugTrace.Printf(temp_str, str, lvlName, costdata["cnt"]);

		msg_lvls lvldata = GameDataManager.levelData.get_lvl_llid (tpid);
		Variant lvldata1 = new Variant();
		// An existing level record makes confirmation send c2s_enter_lvl directly. Otherwise the
		// request goes through to_lvl with the cost type.
		if (lvldata != null) 
		{
			lvldata1 = APP.createGroup ("tp", 1, "npcid", 0, "llid", lvldata.llid, "diff_lvl", lvldata.diff_lvl, "cost_tp", (uint)costTp);
			if (buy_enter_lvl)
			{
				lvldata1["buy_enter_lvl"] = buy_enter_lvl;
			}
			
			// lvldata1 is captured by the lambda, so the values built here are the ones sent when
			// the dialog is confirmed.
			UIToolTipManager.Instance.ShowDialogTip (temp_str,() => to_DirectInlvl_costtp(lvldata1));
		}
		else
		{
			lvldata1 = APP.createGroup ("lmtp", lmtp, "cost_tp", (uint)costTp);
			if (buy_enter_lvl)
			{
				lvldata1["buy_enter_lvl"] = buy_enter_lvl;
			}
			UIToolTipManager.Instance.ShowDialogTip (temp_str,() => to_lvl_costtp(lvldata1));
		}
		return true;
	}

	private void to_lvl_costtp(Variant data)
	{
		// Team levels try to create a team first. Entry is still requested straight afterwards.
		if ((int)data["lmtp"] == 2 && !GameDataManager.teamData.selfHasTeam)//队伍副本
		{
			GUIManager.Teampanel.creatTeam ();
		}
		to_lvl( (int)data["cost_tp"]);
	}

	private void to_DirectInlvl_costtp(Variant data)
	{
		c2s_enter_lvl request = new c2s_enter_lvl();
		request.tp = 1;
		request.npcid = 0;
		request.llid = data["llid"];
		request.diff_lvl = data["diff_lvl"];
		request.cost_tp = data["cost_tp"];
        // The flag is copied only when it was set. In costtp_to_lvl that happens when
        // buy_enter_lvl is true.
        if (data.ContainsKey("buy_enter_lvl"))
        {
            request.buy_enter_lvl = data["buy_enter_lvl"];
        }
		NetworkManager.ClientHandle.Send(request);
	}

	/// <summary>
	/// Applies only when the player has no existing record for this level. It returns false, and
	/// lets the next check run, when the level lists no item cost, an item config is missing or any
	/// item count is short.
	/// </summary>
	private bool costitm_to_lvl(uint tpid, int lmtp )
	{
		msg_lvls lvldata = GameDataManager.levelData.get_lvl_llid (tpid);
		if (lvldata != null) return false;

		Variant level_config = LoadConfigManager.svrLevelConfig.get_level_data (tpid);
		if (!level_config.ContainsKey ("costitm") || level_config ["costitm"] ["length"] == null) {
			return false;
		}
		Variant level_confitm = level_config ["costitm"];
		string itmname = string.Empty;
		foreach (Variant data in level_confitm._arr) 
		{
			int itmcount = PlayerManager.bagPacks.GetItemCount ((int)data ["tpid"]);
			//道具表
			Variant item_conf = LoadConfigManager.svrItemConfig.get_item_conf ((uint)data ["tpid"]);
			if (item_conf == null || item_conf ["conf"] == null) 
			{
				return false;
			}
			if (itmcount < data ["cnt"]._int) 
			{
				return false;
			}
            string itmToStr = SystemManager.database.GetLanguagePark("itemname", (string)data["tpid"]); 
            // Builds a space-separated list such as "A*2 B*1 " for the confirmation text.
            itmname += (itmToStr + "*" + (string)data["cnt"] + " ");
		}

		string lvlName = SystemManager.database.GetLanguagePark("levelName", tpid.ToString()); //#数据表vworld#
		string str = SystemManager.database.GetLanguagePark("scriptenter", "costitmToLvl");
		str = DebugTrace.Printf(str, itmname, lvlName);
		UIToolTipManager.Instance.ShowDialogTip (str, () => to_lvl_costitm(lmtp));
		return true;
	}

	private void to_lvl_costitm(int lmtp)
	{
		if (lmtp == 2 && !GameDataManager.teamData.selfHasTeam)//队伍副本
		{
			GUIManager.Teampanel.creatTeam ();
		}
		to_lvl( 0);
	}

	/// <summary>
	/// Offers to buy an extra entry once remaining entries run out. Remaining entries are counted
	/// against sharereptpid when the config sets one, so levels that share a counter also share the
	/// limit.
	/// </summary>
	private bool buy_to_lvl(int tpid, int lmtp, int diff = 1)
	{
		Variant level_config = LoadConfigManager.svrLevelConfig.get_level_data((uint)tpid);
		int share_tpid = tpid;
		if (level_config.ContainsKey("sharereptpid"))
		{
			share_tpid = level_config["sharereptpid"];
		}
		if (GameDataManager.levelData.get_lvl_residue_cnt((uint)share_tpid) > 0) 
		{
			return false;
		}
        if (!level_config.ContainsKey("canbuy_enter_lvl_conf")) 
        {
            return false;
        }
		int costyb = level_config["canbuy_enter_lvl_conf"][0]["costyb"];
		Variant level_diff = level_config["diff_lvl"][diff];
		string itmname = string.Empty;
		int itmnum = 0;
		// The price text names a cost item only when this difficulty's first cost record has an
		// expenditm. Otherwise the gold-only message is used.
		if (level_diff != null && level_diff.ContainsKey("cost") && level_diff["cost"][0].ContainsKey("expenditm"))
		{
			itmname = SystemManager.database.GetLanguagePark("itemname", (string)level_diff["cost"][0]["expenditm"][0]["tpid"]); //道具表
			itmnum = level_diff["cost"][0]["expenditm"][0]["cnt"];
		}
		int cnt = GameDataManager.levelData.GetCanBuyCnt((uint)share_tpid);
        string str = string.Empty;
        if (itmnum == 0)
        {
            str = SystemManager.database.GetLanguagePark("scriptenter", "viptolvltip");
            str = DebugTrace.Printf(str, costyb.ToString(), cnt.ToString());
        }
        else 
        {
            str = SystemManager.database.GetLanguagePark("scriptenter", "viptolvltip_itm");
            str = DebugTrace.Printf(str, costyb.ToString(), itmname + "*" + itmnum, cnt.ToString());
        }
		UIToolTipManager.Instance.ShowDialogTip(str, () => to_lvl_vip(lmtp));
		return true;
	}

	private void to_lvl_vip(int lmtp)
	{
		if (lmtp == 2 && !GameDataManager.teamData.selfHasTeam)//队伍副本
		{
			GUIManager.Teampanel.creatTeam ();
		}
		to_lvl(0);
	}

	private void to_lvl(int costtp = 0)
	{
		// Uses the values stored by the latest ToEnterScript call. Only the cost type comes from
		// the caller, and it defaults to 0.
		GameDataManager.levelData.enter_scritp(_tmpData["ltpid"], _tmpData["npcid"], _tmpData["diff"], false, costtp, _tmpData["buy_enter_lvl"], _tmpData["rank"]);
	}

}
