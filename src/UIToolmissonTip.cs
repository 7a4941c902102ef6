/*
 * Confirmation popup with two modes chosen by isAction. Show with an id builds a teleport prompt
 * naming the map of the mission's talk-to NPC, and confirming travels toward that NPC. Show with
 * text and an action displays that text, and confirming runs the action once. Both Close and the
 * id overload reset the mode.
 */
using UnityEngine;
using Cross;

public class UIToolmissonTip : MonoBehaviour {

    public UILabel Desc;
    private uint curId;
    private System.Action action;
    private bool isAction = false;
    public void Show(uint id, bool isshow) {
        isAction = false;
        if (isshow) {
            curId = id;
            string s = SystemManager.database.GetLanguagePark("tranmission", "transmit");
            uint npcid = 0;
            // If the mission goal has no "talknpc" entry, npcid stays 0 and the map lookup is made
            // with 0.
            Variant qest = LoadConfigManager.svrMissionConfig.get_mission_conf(id, PlayerManager.characterInfo.camp);
            if (qest.ContainsKey("goal") && qest["goal"].ContainsKey("talknpc"))
            {
                npcid = qest["goal"]["talknpc"]._uint;
            }
            uint mapid = LoadConfigManager.svrMapConfig.get_npc_map_id(npcid);

            string mapname = SystemManager.database.GetLanguagePark("mapName", mapid.ToString());
            // Puts the map name into the localized travel template.
            s = DebugTrace.Printf(s, new string[] { mapname });
            Desc.text = s;
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }

    }

    public void OnCklickSure() {

        // The mode comes from the most recent Show. The action is cleared after it runs, so a
        // second confirm does not repeat it.
        if (isAction)
        {
            if (action != null)
            {
                action();
                action = null;
            }
            isAction = false;
        }
        else { 
            GameDataManager.missionData.go_toNpc(curId);
        }

        gameObject.SetActive(false);
        // When no pad is listed as open, controlmanager is moved back to the origin.
        if (PadBase.activePadBaseListClone == null || PadBase.activePadBaseListClone.Count == 0)
        {
            GUIManager.Instance.controlmanager.transform.localPosition = new Vector3(0, 0, 0);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }
    public void Close()
    {
        isAction = false;
        gameObject.SetActive(false);
        if (PadBase.activePadBaseListClone == null || PadBase.activePadBaseListClone.Count == 0)
        {
            GUIManager.Instance.controlmanager.transform.localPosition = new Vector3(0, 0, 0);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    public void Show(string tips, System.Action action_) {
        Desc.text = tips;
        action = action_;
        isAction = true;
        gameObject.SetActive(true);
    }

}
