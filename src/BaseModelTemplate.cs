/// <summary>
/// The columns every model table shares (monster, NPC, mount, player/equip models): the model id,
/// its bundles for the scene and for the UI, and the bind points it hangs on.
/// </summary>
public class BaseModelTemplate
{
    [ColumnMapping("id")]
    public int id;
    [ColumnMapping("bundlelName")]
    public string bundlelName;
    [ColumnMapping("uiBundleName")]
    public string uiBundleName;
    [ColumnMapping("bindPoint")]
    public string bindPoint;
    [ColumnMapping("leftBindPoint")]
    public string leftBindPoint;
}
