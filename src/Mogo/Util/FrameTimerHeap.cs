using System;
using UnityEngine;

namespace Mogo.Util
{
	/// <summary>
	/// Timers on the frame count: like TimerHeap, in milliseconds, counting a frame as 1000/30 ms
	/// (the game runs at 30 fps), so a slow frame delays them rather than making them catch up.
	/// </summary>
	public static class FrameTimerHeap
	{
		private static readonly TimerHeap.Queue _queue = new TimerHeap.Queue(delegate { return (ulong)Time.frameCount * 1000 / 30; });

		public static uint AddTimer(uint start, int interval, Action handler)
		{
			TimerHeap.StartDriver();
			return _queue.Add(start, interval, handler);
		}

		public static void DelTimer(uint timerId)
		{
			_queue.Del(timerId);
		}

		public static void Tick()
		{
			_queue.Tick();
		}
	}
}
