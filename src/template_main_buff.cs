/*
 * Shows one buff or state icon on the main screen and keeps its data so a click can open the buff
 * details pad anchored at this row.
 */
using UnityEngine;

public class template_main_buff : MonoBehaviour
{
    private msg_state_par data;
    public UISprite bufficon;

    public void UpdateBuff(int type, msg_state_par _selfStates)
    {
        data = _selfStates;
        // Ids 201 and 202 map straight to sprite "state_201" or "state_202" with no config lookup.
        if (_selfStates.id == 201 || _selfStates.id == 202)
        {
            bufficon.spriteName = "state_" + _selfStates.id;
        }
        else
        {
            Cross.Variant getMsg;
            if (_selfStates.bless)
            {
                getMsg = LoadConfigManager.svrSkillConfig.get_bless_data((int)data.id);
            }
            else
            {
                getMsg = LoadConfigManager.svrSkillConfig.get_state_desc((int)data.id);
            }
            // When the lookup fails or has no icon entry, the sprite is left as it was.
            if (getMsg != null && getMsg.ContainsKey("icon"))
            {
                bufficon.spriteName = getMsg["icon"]._str;
            }
        }
    }

    public void OnClickBuff()
    {
        UIToolTipManager.Instance.ShowBuffPad(true, data, this.gameObject.transform);
    }
}
