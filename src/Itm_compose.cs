using System.Collections.Generic;
/// <summary>
/// Data for one crafting request: required items, recipe ID, resulting item tpid and quantity.
/// </summary>
public class Itm_compose {

    public Itm_compose()
    {
        
    }
    /// <summary>
    /// 需求物品信息集合 
    /// </summary>
    public List<info_itemchk> itemchks;
    /// <summary>
    /// 打造获得物品的配方ID
    /// </summary>
    public uint ComposeRepice;
    /// <summary>
    /// 打造获得物品的tpid
    /// </summary>
    public int ComposeTpid;
    /// <summary>
    /// 需要打造物品的数量
    /// </summary>
    public uint  ComposeNum;
}
