/// <summary>One row of the monster model table.</summary>
public class MonsterModel : BaseModelTemplate
{
}
