/*
 * Shows one friend's name as a list entry. Awake hooks both click and hover on this object: hover
 * toggles the Selection highlight, and a click hands the stored msg_buddy to the marry panel's
 * get-marry page. SetData stores its argument even when it is null, in which case a click passes
 * null.
 */
using System;
using UnityEngine;
using Cross;
using Object = UnityEngine.Object;

public class temp_friend_info : MonoBehaviour
{

    public UILabel Name;

    public UISprite Selection;

    private msg_buddy _data;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickName;
        UIEventListener.Get(gameObject).onHover = OnHoverName;
    }

    public void SetData(msg_buddy data)
    {
        _data = data;
        if (data != null)
        {
            Name.text = _data.name;
        }
    }

    public void closeSelection()
    {
        NGUITools.SetActive(Selection.gameObject, false);
    }

    public void OnClickName(GameObject go)
    {
        GUIManager.MarryPanel._getMarryPage.SetSelectionFriend(_data);
    }

    public void OnHoverName(GameObject go, bool state)
    {
        NGUITools.SetActive(Selection.gameObject, state);
    }
}
