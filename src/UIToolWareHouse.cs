/*
 * Shows a temporary warehouse as a fixed grid of GuiBagItem slots created in Awake. temp_set_items
 * supplies the item list and the capacity. Later calls add, replace, remove or reorder entries in
 * that list, and the grid is repainted only while the panel is active. A double-click or
 * RemoveAlltoBagItem sends transfer requests through trans_repo_itm; the list itself changes only
 * when RemoveBagItem is called.
 */
using UnityEngine;
using System.Collections.Generic;
using NetSocket;
using NetSocket.Request;
using Cross;

public class UIToolWareHouse : MonoBehaviour
{

    public Transform ItemList;

    public GuiBagItem[] Items;
    public UILabel numLab;

    /// <summary>
    /// Stays null until the first temp_set_items. While it is null, Open asks for the data, and the
    /// tile repaint and temp_add_items do nothing.
    /// </summary>
    private List<ItemInfo> _showTempWarehouseItems = null;
    public uint _tempWarehouseItemsCountMax = 0;
    private bool FirstOpen = true;
    /// <summary>
    /// Number of filled slots, shown in numLab.
    /// </summary>
    private int num;
    void Awake()
    {
        Items = GuiBagItemTools.instance.CreateGuiBagItems(ItemList, 5, 75, 50, 75);
    }

    /// <summary>
    /// Requires temp_set_items to have set the list. A capacity of 20 with 13 items gives 7.
    /// </summary>
    public int GetEmptyGrid()
    {
        return (int)_tempWarehouseItemsCountMax - _showTempWarehouseItems.Count;
    }

    public void temp_set_items(itemInfo items) {
        _showTempWarehouseItems = items.itm;
        _tempWarehouseItemsCountMax = items.maxi;
        setTempWarehouseInfo();
        SetTileList();
    }

    public void OnClickBackground() {
        gameObject.SetActive(false);
    }

    private void setTempWarehouseInfo()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            // Slots below the capacity are unlocked and moved on double-click. Slots beyond it are
            // locked, emptied and lose both handlers.
            if (i < _tempWarehouseItemsCountMax)
            {
                Items[i].SetLock(false);
                Items[i].ActionOnDoubleClick  = null;
                Items[i].ActionOnDoubleClick = OnClickWareItem;
                Items[i].posType = PositionType.TempWare;
            }
            else
            {
                Items[i].SetLock(true);
                Items[i].SetValue(null);
                Items[i].ActionOnDoubleClick = null;
                Items[i].ActionOnClick = null;
                Items[i].posType = PositionType.TempWare;
            }
        }
    }


    //双击放入包裹
    public void AddToBagPad(GuiBagItem gbi)
    {
        if (gbi != null && gbi.bagItem != null && gbi.bagItem.info != null)
        {
            if (GUIManager.BagPanel._wareHouseNpcId != 0)
            {
                GameDataManager.itemData.trans_repo_itm(gbi.bagItem.info.id, GUIManager.BagPanel._wareHouseNpcId, 0, 1);
            }
            else
            {
                GameDataManager.itemData.trans_repo_itm(gbi.bagItem.info.id, 0, 0, 1);
            }
        }
    }

    private void OnClickWareItem(GuiBagItem item) {
        AddToBagPad(item);
    }

    public void Open(bool IsShow)
    {
        if (IsShow){
            // With cached data the slots are re-locked and repainted right away. Otherwise a
            // request is sent, and the repaint waits for temp_set_items.
            if (_showTempWarehouseItems != null)
            {
                this.setTempWarehouseInfo();
            }
            else {
                GameDataManager.itemData.temp_get_items();
            }
            gameObject.SetActive(true);
            FirstOpen = false;
            setTempWarehouseTileList();
        }
        else{
            gameObject.SetActive(false);
        }
    }

    public bool getWareHouseShow() {
        return gameObject.activeSelf;
    }




    /// <summary>
    /// Only an active panel repaints. While it is hidden, updates change only the list.
    /// </summary>
    protected bool shouldSetTempWarehouseInfo()
    {
        if (gameObject.activeSelf == false)
            return false;
        return true;
    }
    public void SetTileList()
    {
        if (shouldSetTempWarehouseInfo())
        {
            this.setTempWarehouseTileList();
        }
    }

    protected void setTempWarehouseTileList()
    {
        if (_showTempWarehouseItems == null)
            return;
        num = 0;
        for (int i = 0; i < Items.Length; i++)
        {
            // The first Count slots are filled in list order, and the rest are cleared; num ends
            // up equal to the number of filled slots.
            if (i < _showTempWarehouseItems.Count)
            {
                BagItem bagitem = BagItem.Create(BagItemType.Generic);
                bagitem.Init(_showTempWarehouseItems[i]);
                bagitem.posType = PositionType.WareHouse;
                Items[i].SetValue(bagitem);
                Items[i].ActionOnDoubleClick = OnClickWareItem;
                num++;
            }
            else
            {
                Items[i].SetValue(null);
                Items[i].ActionOnDoubleClick = null;
            }
        }
        WareItemNumber();
    }

    //仓库中物品的数量
    public void WareItemNumber()
    {
      
        // For example, "3/" followed by the slot count shows three items in the grid.
        numLab.text = num + "/" + Items.Length;
    }

    public void temp_add_items(List<EquipInfo> items)
    {
        if (this._showTempWarehouseItems == null)
            return;
        // Items are merged by id: an existing id is overwritten in place, and a new id is appended
        // at the end.
        for (int i = 0; i < items.Count; i++)
        {
            EquipInfo item = items[i];
            bool found = false;
            for (int j = 0; j < this._showTempWarehouseItems.Count; j++)
            {
                // When an id matches, the entry is replaced instead of adding a new one.
                if (item.id == this._showTempWarehouseItems[j].id)
                {
                    this._showTempWarehouseItems[j] = item;
                    found = true;
                    break;
                }
            }
            if (!found)
                this._showTempWarehouseItems.Add(item);
        }
        SetTileList();
    }



    /// <summary>
    /// Clears grid slots whose item id is in ids and recounts num. It then builds fresh BagItem
    /// copies of the matching list entries, positioned as TempWare, for the caller, and removes
    /// those entries from the list.
    /// </summary>
    public List<BagItem> RemoveBagItem(List<uint> ids) {
        num = 0;
        List<BagItem> res = new List<BagItem>();
        for (int i = 0; i < Items.Length;++i ) {
            if (Items[i].bagItem != null)
            {
                num++;
                if (ids.Contains(Items[i].bagItem.info.id))
                {
                    Items[i].SetValue(null);
                    num--;
                }
            }
        }
        WareItemNumber();
        List<uint> remove_id = new List<uint>();

        for (int j = 0; j < _showTempWarehouseItems.Count; ++j)
        {
            if (ids.Contains(_showTempWarehouseItems[j].id))
            {
                remove_id.Add(_showTempWarehouseItems[j].id);

                BagItem nitem = BagItem.Create(BagItemType.Generic);
                nitem.Init(_showTempWarehouseItems[j]);
                nitem.posType = PositionType.TempWare;
                res.Add(nitem);
            }
        }
        for (int j = 0; j < remove_id.Count; ++j) {
            for (int k = 0; k < _showTempWarehouseItems.Count; ++k)
            {
                if (_showTempWarehouseItems[k].id == remove_id[j])
                {
                    _showTempWarehouseItems.RemoveAt(k);
                }
            }
        }
        return res;
    }



    /// <summary>
    /// Replaces the entry with this id. If none matches it returns without repainting; otherwise it
    /// repaints when the panel is active.
    /// </summary>
    public void temp_mod_item_data(uint item_id, ItemInfo item)
    {
        ItemInfo did_item = null;
        for (int i = 0; i < _showTempWarehouseItems.Count; i++)
        {
            if (_showTempWarehouseItems[i].id == item_id)
            {
                did_item = _showTempWarehouseItems[i];
                _showTempWarehouseItems[i] = item;
            }
        }
        //装备不存在
        if (did_item == null)
        {
            return;
        }
        // The list entry was replaced in the loop above.
        did_item = item;
        if (shouldSetTempWarehouseInfo())
        {
            this.setTempWarehouseInfo();
            this.setTempWarehouseTileList();
        }
    }
    /// <summary>
    /// Sets the new count on the matching entry, then passes it to the other overload for the
    /// repaint.
    /// </summary>
    public void temp_mod_item_data(uint id, uint cnt)
    {
        for (int i = 0; i < _showTempWarehouseItems.Count; i++)
        {
            ItemInfo item = _showTempWarehouseItems[i];
            if (item.id == id)
            {
                item.cnt = cnt;
                this.temp_mod_item_data(id, item);
                break;
            }
        }
    }

    public void SortItem(s2c_item_change msg)
    {      
        if (msg.temprepoitmidx != null)
            SortWarehouseItem(msg.temprepoitmidx);        
    }

    /// <summary>
    /// All slots are cleared first. Each entry then takes the index of the sort pair whose itemid
    /// matches its tpid, and the last match wins. Entries with no match keep their old index before
    /// the ascending sort.
    /// </summary>
    public void SortWarehouseItem(List<itmidx> sort)
    {
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].SetValue(null);
        }

        for (int i = 0; i < _showTempWarehouseItems.Count; i++)
        {
            for (int j = 0; j < sort.Count; j++)
            {
                if (_showTempWarehouseItems[i].tpid == sort[j].itemid)
                {
                    _showTempWarehouseItems[i].index = (int)sort[j].itemidx;
                }
            }
        }

        _showTempWarehouseItems.Sort(delegate(ItemInfo small, ItemInfo big)
                {
                    return small.index.CompareTo(big.index);
                }
            );
        setTempWarehouseTileList();
    }

    public void RemoveAlltoBagItem()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        // Sends one transfer request per entry. The list is left unchanged here.
        for (int i = 0; i < _showTempWarehouseItems.Count; i++) {
            GameDataManager.itemData.trans_repo_itm(_showTempWarehouseItems[i].id, GUIManager.BagPanel._wareHouseNpcId, 0, 1);
        }
    }
    public void close()
    {
        this.Open(false);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    public void sortTempWarehouse()
    {
        GameDataManager.itemData.sort_pkg(3);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }
}
public class TempWareHouseItem {

    public uint id;
    public BagItem item;
    public int index;

}
