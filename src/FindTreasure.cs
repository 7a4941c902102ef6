/*
 * Panel with four item-list anchors; Creatitem fills the top list with three item slots, and
 * ClosePanel hides it.
 */
using UnityEngine;
public class FindTreasure : PadBase
{

    public Transform topitemlist;
    public Transform buttomlist;
    public Transform leftlist;
    public Transform rightlist;
    public FindTreasure()
    {
    }

    void Creatitem()
    {
        GuiBagItemTools.instance.CreateGuiBagItems(topitemlist, 3, 75f,1,75f);
    }

    public void ClosePanel()
    {
        ShowPad(false);
    }
}
