/// <summary>One row of the player and equipment model table; relatedEquip names a second model worn with it (0: none).</summary>
public class PlayerAndEquipModel : BaseModelTemplate
{
    [ColumnMapping("relatedEquip")]
    public int relatedEquip;
}
