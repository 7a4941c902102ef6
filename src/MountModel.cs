/// <summary>One row of the mount model table.</summary>
public class MountModel : BaseModelTemplate
{
}
