/// <summary>An equipment item (its forge level is BaseItemInfo.flvl).</summary>
public class EquipInfo : ItemInfo
{
}
