/*
 * Holds references to an item cell and three labels, and SetItemId only records an item id and an
 * id, without touching any of the labels.
 */
using System;
using Mogo.Util;
using NetSocket.Request;
using Object = UnityEngine.Object;
using UnityEngine;
using Cross;

public class ActiveInfo : MonoBehaviour
{

    public GuiBagItem iteminfo;
    public UILabel title;
    public UILabel needItemNum;
    public UILabel allCount;
    public int item_id;
    public int id;

    public void SetItemId(int itemid, int id_)
    {
        item_id = itemid;
        id = id_;
    }

}
