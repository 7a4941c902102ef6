// The start: the host's part of the game (what Unity does before the game's own code runs).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("The game's start is not written yet.");
		return 0;
	}
}
