/*
 * Fills a UI entry with a head sprite, an appellation sprite and a name label. SetValue stores all
 * three and then applies them. An empty or null value leaves that element showing its earlier
 * sprite or text.
 */
using UnityEngine;

public class SchloolPrefab : MonoBehaviour
{

    public UISprite head;
    public UISprite appellation;
    public UILabel name;
    private string _head;
    private string _appellation;
    private string _name;

    // 可爱的小头像
    public void Sethead()
    {
        if (!_head.IsNullOrEmpty())
        {
            head.spriteName = _head;
        }
    }
    // 称呼
    public void Setappellation()
    {
        if (!_appellation.IsNullOrEmpty())
        {
            appellation.spriteName = _appellation;
        }
    }

    // 名字
    public void Setname()
    {
        if (!_name.IsNullOrEmpty())
        {
            name.text = _name;
        }
    }
    public void SetValue(string name, string appellation, string head)
    {
        _name = name;
        _appellation = appellation;
        _head = head;
        Sethead();
        Setappellation();
        Setname();
    }


}
