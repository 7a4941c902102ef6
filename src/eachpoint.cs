/*
 * Shows one board tile from a Variant config and pops up the tile's tip when its icon is clicked.
 * SetConfData stores the config and picks what to show: a reward item through the bag item when
 * "awd" has a "tpid", otherwise a sprite chosen by "img", otherwise the plain tile sprite. Awake
 * routes clicks on the main icon to SetCurTip, which reads "tips" from that same stored config.
 * ClearTile returns the tile to its blank look.
 */
using UnityEngine;
using Cross;

public class eachpoint : MonoBehaviour
{
    public int idx;
    public float posx;
    public float posy;
    public UISprite icon;
    public UISprite icon2;
    public UIAtlas headiconAtlas;
    public UIAtlas defaultAtlas;
    public GuiBagItem _bagitem;

    /// <summary>
    /// Null until SetConfData runs; SetCurTip checks for this before reading the tip.
    /// </summary>
    Variant _confData;

    public void ClearTile()
    {

            _bagitem.gameObject.SetActive(false);
            setIcon("紫色格子");
            // Needed because the "state" case leaves headiconAtlas on the icon; without this the
            // plain sprite name would be looked up in the head icon atlas.
            icon.atlas = defaultAtlas;
    }
    
    public void Awake()
    {
        UIEventListener.Get(icon.gameObject).onClick = SetCurTip;
    }

    public void SetConfData(Variant data)
    {
        _confData = data;

        // Hidden on every call, and only the arrow cases with a "cnt" key show it again, so a tile
        // reused from an arrow cell drops its old count badge.
        icon2.gameObject.SetActive(false);

        // "awd" takes precedence: a config with both keys shows only the item. An "awd" without
        // "tpid" leaves the icon as it was.
        if (_confData.ContainsKey("awd"))
        {
            if (_confData["awd"].ContainsKey("tpid"))
            {
                _bagitem.gameObject.SetActive(true);
                _bagitem.SetValue(_confData["awd"]["tpid"]._int);
                _bagitem.SetItemNum(_confData["awd"]["cnt"]._int, 0);
            }
        }
        else if (_confData.ContainsKey("img"))
        {
            switch (_confData["img"]._str)
            {
                case "randomimg":
                    setIcon("randomimg");
                    break;
                case "stepturn":
                    setIcon("箭头");
                    break;
                case "state":
                    if (_confData.ContainsKey("state"))
                    {
                        // The "state" value is a sprite name inside headiconAtlas; this atlas
                        // stays set until ClearTile puts back defaultAtlas.
                        icon.atlas = headiconAtlas;
                        setIcon(_confData["state"]._str);
                    }
                    break;
                case "addCntImg":
                    setIcon("+1");
                    break;
                case "startImg":
                    setIcon("起点");
                    break;
                case "endImg":
                    setIcon("终点");
                    break;
                // Green and red variants act the same. Direction comes from rotating the one arrow
                // sprite about z: up keeps its rotation, left 90, down 180, right 270 degrees. The
                // "cnt" string is used as icon2's sprite name.
                case "up_green":
                    setIcon("箭头2");
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "up_red":
                    setIcon("箭头2");
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "down_green":
                    setIcon("箭头2");
                    icon.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "down_red":
                    setIcon("箭头2");
                    icon.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "left_green":
                    setIcon("箭头2");
                    icon.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "left_red":
                    setIcon("箭头2");
                    icon.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "right_green":
                    setIcon("箭头2");
                    icon.transform.localRotation = Quaternion.Euler(0, 0, 270);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "right_red":
                    setIcon("箭头2");
                    icon.transform.localRotation = Quaternion.Euler(0, 0, 270);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
            }
        }
        else
        {
            // Neither key is present: plain tile sprite, with the atlas left as it is.
            setIcon("紫色格子");
        }

    }
    /// <summary>
    /// The clicked object is ignored; the text comes from the stored config, and nothing shows for
    /// a missing or empty "tips".
    /// </summary>
    public void SetCurTip(GameObject go)
    {
        if (_confData != null && _confData.ContainsKey("tips")&&!string.IsNullOrEmpty(_confData["tips"]))
        {
            GUIManager.PadPlayCraps.richmantip.ShowRichManTip(_confData["tips"]._str);
        }
    }

    /// <summary>
    /// Does nothing when icon is unassigned. MakePixelPerfect resizes the widget to the new
    /// sprite's native size, since sprites differ in size.
    /// </summary>
    void setIcon(string str)
    {

        if (icon != null)
        {
            icon.spriteName = str;
            icon.MakePixelPerfect();
        }
    }
    void setIcon2(string str)
    {

        if (icon2 != null)
        {
            // Activated here, which undoes the hide at the start of SetConfData.
            icon2.gameObject.SetActive(true);
            icon2.spriteName = str;
            icon2.MakePixelPerfect();
        }
    }
}
