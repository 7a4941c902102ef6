using System.Collections.Generic;
using Mogo.Util;

/// <summary>
/// The timers the Lua screens run, stopped all at once before the scripts are reloaded or the
/// player leaves the game. The Lua scripts here start none, so the list stays empty.
/// </summary>
public static class LuaTimerManager
{
	private static List<uint> _timers = new List<uint>();

	public static void StopAll()
	{
		for (int i = 0; i < _timers.Count; i++)
			TimerHeap.DelTimer(_timers[i]);
		_timers.Clear();
	}
}
