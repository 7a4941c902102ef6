/*
 * Shows up to three reward items and a text in a tower popup; closing it can ask the copy map for
 * the tower sweep reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerReceiveAwd : MonoBehaviour {
    public Transform ItemList;
    public UILabel Desc;

    GuiBagItem[] bagitems;
    bool isNeedSend;
    public void Awake()
    {
        bagitems =  GuiBagItemTools.instance.CreateGuiBagItems(ItemList, 3, 85f);
    }

    public void SetItem(List<msg_itm> items)
    {
        // Only three slots exist, so items must hold at most three; unused slots keep their
        // earlier values.
        for (int i = 0; i < items.Count; i++)
        {
            bagitems[i].SetValue((int)items[i].id);
            bagitems[i].SetItemNum((int)items[i].cnt, 0);
        }
    }

    public void Setdesc(string txt,bool Send = true)
    {
        // The flag decides whether Close requests the reward; it defaults to true.
        isNeedSend = Send;
        if (Desc!=null)
        {
            Desc.text = txt;
        }
    }

    public void Close()
    {
        if (isNeedSend)
        {
            GUIManager.pad_CopyMap.getTowerSweepAwd();
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        this.gameObject.SetActive(false);
    }
}
