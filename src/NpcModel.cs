/// <summary>One row of the NPC model table.</summary>
public class NpcModel : BaseModelTemplate
{
}
