/*
 * Runs a throttled AI tick that tops up HP and MP with recovery items and buys more when none
 * suitable are held. process is the only entry point; isSuitSelf filters candidate items by the
 * character's level. The buying flags and _remindTm carry state across ticks, so a purchase is not
 * retried until it fails or auto game restarts. After long idleness above level 10, it also asks
 * the AI manager to head to a map chosen by camp and level.
 */
using System;
using Cross;

public class AIStateDefault : AIStateBase
{

    /// <summary>
    /// Server time of the last tick that passed the throttle; starting at 0 lets the first valid
    /// call run.
    /// </summary>
    protected long _startTm;
    /// <summary>
    /// Server time after which BuyItem gets true as its third argument; set after each failed
    /// purchase.
    /// </summary>
    protected int _remindTm;
    protected int c_interal = 100;
    /// <summary>
    /// 5*60*1000 = 300000, the span added to the current server time after a failed buy.
    /// </summary>
    protected int _interval = 5*60*1000;

    /// <summary>
    /// Set when a purchase is attempted; while true, no further HP purchase is attempted until a
    /// failure or auto game start clears it.
    /// </summary>
    protected bool _buyingHpItemFlag = false;
    protected bool _buyingMpItemFlag = false;
    private int BUYSUCCESS = 0;
    private int BUYFAILHINT = 1;
    private int BUYFAIL = 2;
    public AIStateDefault(Cross.Variant par)
    {
        _par = par;
        _startTm = 0;
    }
    
    /// <summary>
    /// Reads "min" from the first attchk entry; the item fails only when that minimum exceeds the
    /// character level, so min 30 at level 25 gives false and min 25 at level 25 gives true.
    /// </summary>
    public bool isSuitSelf(uint id)
    {
        Cross.Variant it = LoadConfigManager.svrItemConfig.get_item_conf((UInt32)id);
        Cross.Variant attchk = it["conf"]["attchk"];
        int a = attchk._dct[0]["min"]._int;
        if (a > PlayerManager.characterInfo.level) 
            return false;
        return true;
    }

    public override void process() {
        long now = NetSocket.Connection.cur_server_tm;
        
        // With c_interal at 100, a call 60 after the last run returns early.
        if (now - _startTm < c_interal)
            return;
        
        if (!PlayController.Instance.IsValid())
            return;
        // Set only after the controller check, so an invalid controller is retried on the next
        // call.
        _startTm = now;

        // Starting auto game clears both buying flags so purchases can be attempted again.
        if (UIUtility.beginAutoGame) {
            UIUtility.beginAutoGame = false;
            _buyingHpItemFlag = false;
            _buyingMpItemFlag = false;
        }

        int j = 0;
        bool f = true;
        int c = 0;

        //自动用药
        if (_par.ContainsKey("autoHp") && _par["autoHp"]._bool && PlayerManager.characterInfo.hp < GameDataManager.systemData.autoHp * PlayerManager.characterInfo.max_hp)
        {
            // Sums held counts of suitable items in list order; when autoPotion is off, the first
            // successful use stops the loop, so later items go uncounted.
            for (j = 0; j < LoadConfigManager.clientAiConf.hpRecItms.Count; j++)
            {
                if (!isSuitSelf((UInt32)LoadConfigManager.clientAiConf.hpRecItms[j]))
                    continue;
                
                c += PlayerManager.bagPacks.GetItemCount(LoadConfigManager.clientAiConf.hpRecItms[j]);

                if(!PlayController.Instance.components.aiMgr.GetAiStateParam("autoPotion") &&
                   GameDataManager.itemData.UseItem(LoadConfigManager.clientAiConf.hpRecItms[j], 0))
                    break;
            }

            if (!PlayController.Instance.components.aiMgr.GetAiStateParam("autoBuy"))
            {
                // True only when no suitable item was counted, which triggers buying.
                f = c == 0;
                if (f && _par.ContainsKey("autoBuyAll") && _buyingHpItemFlag == false)
                {
                    for (j = 0; j < LoadConfigManager.clientAiConf.hpRecItms.Count; j++)
                    {
                        int id = (int)LoadConfigManager.clientAiConf.hpRecItms[j];
                        if(!isSuitSelf((UInt32)id))
                            continue;
                        int cnt = (int)_par["autoBuyHpCnt"];
                        _buyingHpItemFlag = true;
                        // The third argument becomes true once the remind time has passed.
                        int ret = PlayerManager.bagPacks.BuyItem(id, (UInt32)cnt, _remindTm < now);
                        if (ret == BUYFAILHINT || ret == BUYFAIL) {
                            _remindTm = (int)now + _interval;
                            _buyingHpItemFlag = false;
                        } else if (ret == BUYSUCCESS) {
                            PlayerManager.bagPacks.BuyItemSuccBack((UInt32)id, null);
                            break;
                        }
                        
                    }
                }
            }
        }

        // Reset so HP item counts do not hide an empty MP stock.
        c = 0;
        //自动用蓝
        if (_par.ContainsKey("autoMp") && _par["autoMp"]._bool && PlayerManager.characterInfo.mp < GameDataManager.systemData.autoMp * PlayerManager.characterInfo.max_mp)
        {
            for (j = 0; j < LoadConfigManager.clientAiConf.mpRecItms.Count; j++)
            {
                if (!isSuitSelf((UInt32)LoadConfigManager.clientAiConf.mpRecItms[j]))
                    continue;

                c += PlayerManager.bagPacks.GetItemCount(LoadConfigManager.clientAiConf.mpRecItms[j]);

                if (!PlayController.Instance.components.aiMgr.GetAiStateParam("autoPotion") &&
                    GameDataManager.itemData.UseItem(LoadConfigManager.clientAiConf.mpRecItms[j], 0))
                    break;
            }

            if (!PlayController.Instance.components.aiMgr.GetAiStateParam("autoBuy"))
            {
                f = c == 0;
                if (f && _par.ContainsKey("autoBuyAll") && _buyingMpItemFlag == false)
                {
                    for (j = 0; j < LoadConfigManager.clientAiConf.mpRecItms.Count; j++)
                    {
                        int id = (int)LoadConfigManager.clientAiConf.mpRecItms[j];
                        if (!isSuitSelf((UInt32)id))
                            continue;
                        int cnt = (int)_par["autoBuyMpCnt"];
                        _buyingMpItemFlag = true;
                        int ret = PlayerManager.bagPacks.BuyItem(id, (UInt32)cnt, (_remindTm < now));
                        if (ret == BUYFAILHINT || ret == BUYFAIL) {
                            _remindTm = (int)now + _interval;
                            _buyingMpItemFlag = false;
                        } else if (ret == BUYSUCCESS) {
                            PlayerManager.bagPacks.BuyItemSuccBack((UInt32)id, null);
                            break;
                        }
                    }
                }
            }
        }

        //自动去副本
        if (PlayerManager.characterInfo.level > 10 && GameDataManager.systemData.autoReauto && PlayController.Instance.ObState != ObjectState.Death &&
            UnityEngine.Time.realtimeSinceStartup - PlayController.Instance.idelTime > 300)
        {
            // Reached when level exceeds 10, autoReauto is on, the player is not dead and idle
            // time exceeds 300 seconds of real time; the map is looked up by camp and level.
            Cross.Variant automap = LoadConfigManager.clientGeneralConfig.getAutoMapByLvl((int)PlayerManager.characterInfo.camp, (int)PlayerManager.characterInfo.level_);
            PlayController.Instance.components.aiMgr.RecommendAuto((int)automap["mapid"]);
        }
    }

}
