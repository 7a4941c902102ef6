/// <summary>
/// Fills one chat line: system or special messages get the system sprite and a plain indent, while
/// player messages get a channel sprite, an underlined sender name that links to a check tip for
/// other players, and a wider indent when the VIP badge shows.
/// </summary>
public class template_main_chat : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The leading spaces leave room for the type sprite, with extra room for the VIP badge.
    /// </summary>
    private const string vipspace = "              ";
    private const string normalspace = "          ";
    public UISprite _type; public RichText _text;
    public UISprite _vip;
    public void UpdateMsg(NetSocket.Request.s2c_chat_msg msg)
    {
        if (msg.tp == 6 && msg.spec == null)
        {
            _type.spriteName = "系统";
			_text.SetText(normalspace+msg.msg);
			_vip.gameObject.SetActive(false);
            return;
        }
        // Special messages take their text from the spec data's "msg" entry, or from the chat
        // data's own text when there is no spec data.
        if (msg != null && msg.spec != null)
        {
			_type.spriteName = "系统";
            Cross.Variant specdata = GameDataManager.chatData.getSpecData(msg);
            if (specdata != null)
            {
                if (specdata.ContainsKey("msg"))
                {
					_text.SetText(normalspace + (string)specdata["msg"]);
                }
            }
            else
            {
				_text.SetText(normalspace + GameDataManager.chatData.getSpecText(msg));
            }
			_vip.gameObject.SetActive(false);
            return;
        }

        string type = UIUtility.GetnamebyType((int)msg.tp);
        _type.spriteName = type;

        string name = string.Empty;
        // The player's own name is underlined but has no link.
        if (msg.cid == PlayerManager.characterInfo.cid)
        {
			name="[u]"+ msg.nm +"[/u]";
        }
        else
        {
			name="[u][url=openui_checkTip_"+msg.nm+"_"+msg.cid+"]"+msg.nm+"[/url][/u]";
			}
        string info = msg.msg;

        // A message holding "yy=" is replaced by the number after it divided by 1000, so "yy=5000"
        // shows as 5.
        if (!string.IsNullOrEmpty(info) && info.Contains("yy="))
        {
            var ss = info.split("yy=");
			info = "@ef99 "+ss [1].ToInt () / 1000 +"\"";
        }
		string txt=string.Empty;
        if (msg.vip > 0)
        {
			_vip.gameObject.SetActive(true);
			txt=vipspace+name + ":" + info;
		}
        else
        {
			_vip.gameObject.SetActive(false);
			txt=normalspace+name + ":" + info;
        }
		_text.SetText(txt);
    }
}
