using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mogo.Util
{
	/// <summary>
	/// Timers on real (unscaled) time: AddTimer(start, interval, handler) calls the handler once
	/// start milliseconds have passed and then every interval milliseconds (interval 0: only once).
	/// The id it returns (never 0) stops the timer through DelTimer. Tick runs what is due; the
	/// first timer of either heap starts a hidden object that ticks both heaps every frame.
	/// </summary>
	public static class TimerHeap
	{
		private static readonly Queue _queue = new Queue(delegate { return (ulong)(Time.realtimeSinceStartup * 1000f); });
		private static GameObject _driver;

		public static uint AddTimer(uint start, int interval, Action handler)
		{
			StartDriver();
			return _queue.Add(start, interval, handler);
		}

		internal static void StartDriver()
		{
			if (_driver == null)
			{
				_driver = new GameObject("TimerHeapDriver");
				_driver.AddComponent<Driver>();
				UnityEngine.Object.DontDestroyOnLoad(_driver);
			}
		}

		private class Driver : MonoBehaviour
		{
			void Update()
			{
				Tick();
				FrameTimerHeap.Tick();
				APP.Instance.timer.update();
			}
		}

		public static void DelTimer(uint timerId)
		{
			_queue.Del(timerId);
		}

		public static void Tick()
		{
			_queue.Tick();
		}

		/// <summary>The timers of one clock, kept in the order they fall due.</summary>
		internal class Queue
		{
			private class Entry
			{
				public uint id;
				public ulong due;
				public int interval;
				public Action handler;
			}

			private readonly Func<ulong> _now;
			private readonly List<Entry> _entries = new List<Entry>();
			private uint _nextId;

			public Queue(Func<ulong> now)
			{
				_now = now;
			}

			public uint Add(uint start, int interval, Action handler)
			{
				Entry e = new Entry();
				e.id = ++_nextId;
				if (e.id == 0)
					e.id = ++_nextId;
				e.due = _now() + start;
				e.interval = interval;
				e.handler = handler;
				Insert(e);
				return e.id;
			}

			private void Insert(Entry e)
			{
				int i = _entries.Count;
				while (i > 0 && _entries[i - 1].due > e.due)
					i--;
				_entries.Insert(i, e);
			}

			public void Del(uint id)
			{
				for (int i = 0; i < _entries.Count; i++)
				{
					if (_entries[i].id == id)
					{
						_entries.RemoveAt(i);
						return;
					}
				}
			}

			public void Tick()
			{
				ulong now = _now();
				while (_entries.Count > 0 && _entries[0].due <= now)
				{
					Entry e = _entries[0];
					_entries.RemoveAt(0);
					if (e.interval > 0)
					{
						e.due += (ulong)e.interval;
						if (e.due <= now)
							e.due = now + (ulong)e.interval;
						Insert(e);
					}
					if (e.handler != null)
						e.handler();
				}
			}
		}
	}
}
