/// <summary>An item held in a package, with its slot index.</summary>
public class ItemInfo : BaseItemInfo
{
	public int index;
}
