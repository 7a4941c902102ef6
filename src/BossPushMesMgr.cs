/*
 * Keeps boss respawn notices and hands them to the platform push service as delayed local
 * notifications. InsertBossRelivePushMsgInfo records each notice's due time, keyed by its message
 * text, then rebuilds the list of PushBossMsgInfo entries from that dictionary.
 * BossRelivePushMessages reads that list and schedules each CDTime entry still in the future with
 * its remaining seconds. Scheduling happens when the app pauses or on a key press, so entries
 * inserted after the last pause wait for the next one. Awake must run first, since it sets the
 * static Instance and the push backend.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mogo.Util;

public class BossPushMesMgr : MonoBehaviour
{
    public static BossPushMesMgr Instance;
    private IPushMessage pushMessage = null;

    /// <summary>
    /// Due times keyed by the composed message text, stored as file-time ticks (100 ns units) so
    /// they can be compared with DateTime.Now.ToFileTime().
    /// </summary>
    public Dictionary<string, long> boss_reliveInfo = new Dictionary<string, long>();

    /// <summary>
    /// Rebuilt from boss_reliveInfo on every insert; this is the list BossRelivePushMessages
    /// schedules.
    /// </summary>
    public List<PushBossMsgInfo> boss_reliveMsgInfo = new List<PushBossMsgInfo>();

    void Awake()
    {
        Instance = this;
        // If the factory returns null, scheduling only logs an error.
        pushMessage = PushMessageFactory.CreatePushMessage("Android");
    }

    // Update is called once per frame
    void Update()
    {
        // M, N and B insert fixed sample entries; V schedules the pending ones at once.
        if (Input.GetKeyDown(KeyCode.M)) {
            InsertBossRelivePushMsgInfo("bitch", "laji", 100);
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            InsertBossRelivePushMsgInfo("sas", "laji", 100);
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            InsertBossRelivePushMsgInfo("11111", "2222222", 100000);
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            BossRelivePushMessages();
        }

    }

    public void InsertBossRelivePushMsgInfo(string bossName, string mapName, int reliveTime)
    {
        string pbc = "BOSS" + bossName + "에서 출현합니다" + mapName + "어서모이세요!";
        // A repeated boss and map pair overwrites its due time, so each message text has one
        // pending entry.
        if (!boss_reliveInfo.ContainsKey(pbc))
        {
            DateTime now = System.DateTime.Now;
            DateTime deltaTime = new DateTime();
            deltaTime = now.AddSeconds(reliveTime);
            long deletaseconds = deltaTime.ToFileTime();
            boss_reliveInfo.Add(pbc, deletaseconds);
        }
        else
        {
            DateTime now = System.DateTime.Now;
            DateTime deltaTime = new DateTime();
            deltaTime = now.AddSeconds(reliveTime);
            long deletaseconds = deltaTime.ToFileTime();
            boss_reliveInfo.Remove(pbc);
            boss_reliveInfo.Add(pbc, deletaseconds);
        }
        // Ids start one above GameData.pushMsgLength and follow dictionary enumeration order, so
        // an entry's id can change when the list is rebuilt.
        int pushMsgLength = GameData.pushMsgLength;
        pushMsgLength = pushMsgLength + 1;
        Debug.Log("PushMsgLength is :" + pushMsgLength);
        if (boss_reliveInfo != null)
        {
            DateTime now = System.DateTime.Now;
            boss_reliveMsgInfo.Clear();
            foreach (string key in boss_reliveInfo.Keys)
            {
                PushBossMsgInfo pbmi = new PushBossMsgInfo();
                pbmi.id = pushMsgLength;
                pbmi.title = "반반:VANVAN";
                pbmi.type = (int)PushMesEnum.CDTime;
                pbmi.content = key;
                pbmi.deletaseconds = boss_reliveInfo[key];
                boss_reliveMsgInfo.Add(pbmi);
                Debug.Log("deletaseconds =" + pbmi.deletaseconds);
                pushMsgLength++;
            }
        }
    }

    /// <summary>
    /// Boss复活时，推送消息
    /// </summary>
    public void BossRelivePushMessages()
    {
        LoggerHelper.Info("==>MyProject==>BossRelivePushMessages()", true);
        if (boss_reliveMsgInfo != null && boss_reliveMsgInfo.Count > 0)
        {
            LoggerHelper.Info("==>BossRelivePushMessages==>boss_reliveMsgInfo.Length:" + boss_reliveMsgInfo.Count, true);
            DateTime now = System.DateTime.Now;
            for (int i = 0; i < boss_reliveMsgInfo.Count; i++)
            {
                PushBossMsgInfo pbmi = boss_reliveMsgInfo[i];
                if (pbmi.type == (int)PushMesEnum.CDTime)
                {
                    // Ticks left until the due time; for an entry inserted with reliveTime 100 and
                    // scheduled 40 s later this is 600,000,000, which the division below turns
                    // into 60 seconds.
                    long deletaseconds = pbmi.deletaseconds - now.ToFileTime();
                    // Past-due entries are skipped but stay in both the list and the dictionary.
                    if (deletaseconds > 0)
                    {
                        int deletaSecondsTime = (int)(deletaseconds / 10000000);
                        LoggerHelper.Info(" id => " + pbmi.id + "  title => " + pbmi.title + "  pbmi.content => " + pbmi.content + "  deletaSecondsTime => "  + deletaSecondsTime, true);
                        if (pushMessage != null)
                        {
                            LoggerHelper.Info("==> BossRelivePushMessages Set Push Boss Msg ", true);
                            LoggerHelper.Info(" id => " + pbmi.id + "  title => " + pbmi.title + "  pbmi.content => " + pbmi.content + "  deletaSecondsTime => " + deletaSecondsTime, true);

                            pushMessage.NotificationMessageBySeconds(pbmi.id, pbmi.title, pbmi.content, deletaSecondsTime);
                        }
                        else
                        {
                            LoggerHelper.Error("==>BossRelivePushMessages == null", true);
                        }
                    }
                }
            }
        }
        else
        {
            LoggerHelper.Info("==>PushMessagesSystemManager.instance == null || SystemManager.instance.boss_reliveMsgInfo.Count == 0:", true);
        }
    }


    /// <summary>
    /// Schedules on pause only, not on resume.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        LoggerHelper.Info("==>MyProject==>paused:" + paused, true);
        if (paused)
        {
            BossRelivePushMessages();
        }
    }
}
