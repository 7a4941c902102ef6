/// <summary>The currency a shop item is bought with (the market's mktp).</summary>
public enum Money_Type
{
	Money_元宝 = 1,
	Money_元宝_Bind = 2
}
