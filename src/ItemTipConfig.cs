/// <summary>One row of the item tip rows table.</summary>
public class ItemTipConfig
{
}
