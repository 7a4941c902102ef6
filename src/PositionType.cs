/// <summary>Where an item shown in a slot lies: nowhere in particular, the warehouse or the temporary warehouse.</summary>
public enum PositionType
{
	None,
	WareHouse,
	TempWare
}
