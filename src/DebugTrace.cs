using System;
using System.Text;

/// <summary>The screens' trace log and their text formatter.</summary>
public static class DebugTrace
{
	public static void Log(object message)
	{
		Console.Error.WriteLine(message);
	}

	/// <summary>
	/// Puts the arguments in place of the "%s" placeholders of a text in order:
	/// Printf("%s of %s", "3", "5") is "3 of 5". Extra placeholders stay as they are,
	/// extra arguments are dropped.
	/// </summary>
	public static string Printf(string format, params object[] args)
	{
		if (format == null)
			return string.Empty;
		StringBuilder sb = new StringBuilder();
		int from = 0;
		int n = 0;
		while (n < args.Length)
		{
			int at = format.IndexOf("%s", from, StringComparison.Ordinal);
			if (at < 0)
				break;
			sb.Append(format, from, at - from);
			sb.Append(args[n] == null ? "" : args[n].ToString());
			from = at + 2;
			n++;
		}
		sb.Append(format, from, format.Length - from);
		return sb.ToString();
	}
}
