/// <summary>The currency a shop item is bought with (the market's mktp: the buy dialog prices 7 in bound gems).</summary>
public enum Money_Type
{
	Money_元宝 = 1,
	Money_元宝_Bind = 7
}
