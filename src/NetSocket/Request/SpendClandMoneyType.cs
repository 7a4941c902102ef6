namespace NetSocket.Request
{
	/// <summary>
	/// c2s_spend_clan_money.tartp: what the clan money is spent on.
	/// </summary>
	public enum SpendClandMoneyType
	{
		TYPE_UPGRADE = 1,
		TYPE_KANGETDAYSALARY = 2,
	}
}
