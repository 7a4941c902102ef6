/// <summary>A piece of equipment, worn or in the bag.</summary>
public class EquipmentItem : BagItem
{
}
