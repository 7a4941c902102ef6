/// <summary>Item kinds the shop treats apart (an item config's tp).</summary>
public enum Type_Item
{
	Type_Card = 5
}
