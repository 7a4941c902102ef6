namespace Mogo.Util
{
	/// <summary>Levels of LoggerHelper's messages, lowest first.</summary>
	public enum LogLevel
	{
		DEBUG,
		INFO,
		WARNING,
		ERROR,
		EXCEPT
	}
}
