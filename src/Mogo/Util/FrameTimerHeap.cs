using System;

namespace Mogo.Util
{
	/// <summary>
	/// Timers on the frame clock: like TimerHeap, in milliseconds, but time moves only with Tick,
	/// which is called once a frame and counts a frame as 1000/30 ms (the game runs at 30 fps).
	/// </summary>
	public static class FrameTimerHeap
	{
		private static ulong _frames;
		private static readonly TimerHeap.Queue _queue = new TimerHeap.Queue(delegate { return _frames * 1000 / 30; });

		public static uint AddTimer(uint start, int interval, Action handler)
		{
			return _queue.Add(start, interval, handler);
		}

		public static void DelTimer(uint timerId)
		{
			_queue.Del(timerId);
		}

		public static void Tick()
		{
			_frames++;
			_queue.Tick();
		}
	}
}
