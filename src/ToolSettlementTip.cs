/*
 * Shows an end-of-battle result tip. It shows or hides the tip, picks a result sprite and lists
 * the reward strings in a label. It then merges the shared drop list on the copy-end panel into
 * per-item totals and fills the grid with one bag slot per entry. Grid children are reused and the
 * template is cloned for any extra. The shared drop list is cleared once shown, so it must be
 * filled before Show runs.
 */
using UnityEngine;
using System;
using Cross;
using System.Collections.Generic;
public class ToolSettlementTip : MonoBehaviour
{
    public UILabel title;
    public GuiBagItem[] bagitems;
    public GameObject bagParent;
    public UISprite boolWin;
    public UILabel timecolok;//时间颜色控制
    public UILabel contentLabel;
    void Start()
    {
        timecolok.gameObject.SetActive(false);
    }
    public void Show(bool isshow, int iswin, List<string> bagItemList, int type = 1)
    {
        gameObject.SetActive(isshow);
        // Values 1, 2 and 3 pick a sprite; any other value leaves the previous sprite in place.
        if (iswin == 1)
            boolWin.spriteName = "战斗胜利";
        else if (iswin == 2)
            boolWin.spriteName = "战斗失败";
        else if (iswin == 3)
            boolWin.spriteName = "jlts";
        SetReward(bagItemList);

    }
    private void SetReward(List<string> str)
    {
        string wrods = string.Empty;
        // A null list hides the tip even when Show asked for it, and skips the grid, so the shared
        // drops are not cleared.
        if (str == null) {
            gameObject.SetActive(false);
            return;
        }
        for (int i = 0; i < str.Count; i++)
        {
            // Each line ends in a newline, so "A","B" becomes "A\nB\n".
            wrods = wrods + str[i] + '\n';
        }
        contentLabel.text = wrods;
        GUIManager.CopyGuidePanel.copyType = 0;
        showDropItem ();
    }
    void showDropItem()
    {
      
        Dictionary<string, int> _numData = new Dictionary<string, int>();
        List<Variant> awd = new List<Variant>();
		for (int i = 0; i < GUIManager.CopyEndPanel._allDropItem.Count; i++) {	
			dropItem dropitem = GUIManager.CopyEndPanel._allDropItem[i];			
			if (dropitem.itm!=null) {		
				string itemid = dropitem.itm.id.ToString();
				// The type prefix keeps items and equipment with the same id apart; counts add up,
				// so item 5 dropped with cnt 3 and 2 gives "itm+5" = 5.
				combineItem(_numData, "itm+"+itemid, (int)dropitem.itm.cnt);
			}else if(dropitem.eqp!=null) {		
				string itemid = dropitem.eqp.id.ToString();
				// Each equipment drop counts as one, so repeated ids become a count.
				combineItem(_numData, "eqp+"+itemid+"+flvl", 1);		
			}					    
        }
		foreach (KeyValuePair<string, int> _iter in _numData)
		{		
		string _KEY = _iter.Key;
		// item[1] is the id in both key forms.
		string[] item = _KEY.Split('+');
		switch (item[0])
		{
		case "itm" :
			awd.Add(APP.createGroup(new object[]
			                                              {	
				"tpid", ExtensionMethods.ToUint(item[1]), 
				"cnt", _iter.Value
			}));
			break;

		case "eqp" :
			awd.Add(APP.createGroup(new object[]
			                                              {	
				"tpid", ExtensionMethods.ToUint(item[1]), 
				"cnt", _iter.Value
			}));
			break;
		}
		}

        UIGrid grid = bagParent.GetComponent<UIGrid>();
        // Hiding every slot first stops leftovers from a longer earlier list staying visible.
        for (int i = 0; i < bagParent.transform.childCount; i++)
        {
            bagParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        int bagLength = awd.Count;
        bagitems = new GuiBagItem[bagLength];
        Transform itemT = GuiBagItemTools.instance.guiBagItem.transform;
            for (int i = 0; i < bagLength; i++)
        {
            // Existing children are reused in order; new slots are cloned only when rewards
            // outnumber children.
            if (i < bagParent.transform.childCount)
            {
                bagitems[i] = bagParent.transform.GetChild(i).GetComponent<GuiBagItem>();
            }
            else
            {
                bagitems[i] = NGUITools.AddChild(bagParent.gameObject, itemT.gameObject).GetComponent<GuiBagItem>();
            }
            bagitems[i].gameObject.SetActive(true);
            BoxCollider box = bagitems[i].GetComponent<BoxCollider>();
            if (box != null)
            {
                // Colliders are turned off so slots do not receive touches.
                box.enabled = false;
            }
        }
        grid.Reposition();
        for (int i = 0; i < bagLength; i++)
        {
            bagitems[i].ShowAwdInfo(awd[i], false);
        }
        grid.repositionNow = true;
        GUIManager.CopyEndPanel._allDropItem.Clear ();
		 _numData.Clear();
    }
	private void combineItem(Dictionary<string, int> _numData, string _type, int _num)
	{
		// Adds a new key or sums onto the existing total.
		if (!_numData.ContainsKey(_type))
		{
			_numData.Add(_type, _num);
		}
		else
		{
			_numData[_type] += _num;
		}
	}
    public void OnClickExit()
    {
        GameDataManager.levelData.OutLevel();
    }
}
