/// <summary>
/// A lottery log line. No caller reads a field of it yet.
/// </summary>
public class lotterylogsC
{
}
