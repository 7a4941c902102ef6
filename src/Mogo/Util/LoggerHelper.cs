using System;

namespace Mogo.Util
{
	/// <summary>
	/// The game's log: one line a message on the error stream, "[LEVEL] message", so that it
	/// stays apart from what the player loop prints on standard output.
	/// </summary>
	public static class LoggerHelper
	{
		public static void Debug(object message, bool isShowStack = false)
		{
			Write(LogLevel.DEBUG, message);
		}

		public static void Info(object message, bool isShowStack = false)
		{
			Write(LogLevel.INFO, message);
		}

		public static void Warning(object message, bool isShowStack = false)
		{
			Write(LogLevel.WARNING, message);
		}

		public static void Error(object message, bool isShowStack = false)
		{
			Write(LogLevel.ERROR, message);
		}

		public static void Except(Exception ex, object message = null)
		{
			Write(LogLevel.EXCEPT, (message != null ? message + " " : "") + ex);
		}

		private static void Write(LogLevel level, object message)
		{
			Console.Error.WriteLine("[" + level + "] " + message);
		}
	}
}
