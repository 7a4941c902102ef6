using System.Collections.Generic;

/// <summary>
/// Groups three uint-keyed sell dictionaries with one market_data record; it has no logic.
/// </summary>
public class item_can_buy
{
    public Dictionary<uint, sell> bndsell;
    public Dictionary<uint, sell> sell;
    public Dictionary<uint, sell> clan;
    public market_data market_data;
}
