using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The tip of a HUD buff icon: the state's name and description, next to the icon.
/// </summary>
public class UIToolBuffTip : MonoBehaviour
{
	public UILabel labName;
	public UILabel labDesc;

	public void ShowData(bool isShow, msg_state_par state, Transform pos)
	{
		if (!isShow || state == null)
		{
			gameObject.SetActive(false);
			return;
		}
		Cross.Variant conf = state.bless ? LoadConfigManager.svrSkillConfig.get_bless_data((int)state.id) : LoadConfigManager.svrSkillConfig.get_state_desc((int)state.id);
		labName.text = conf != null && conf.ContainsKey("name") ? conf["name"]._str : string.Empty;
		labDesc.text = conf != null && conf.ContainsKey("desc") ? conf["desc"]._str : string.Empty;
		if (pos != null)
		{
			transform.position = pos.position;
		}
		gameObject.SetActive(true);
	}
}
