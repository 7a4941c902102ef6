/*
 * Schedules callbacks after a number of milliseconds or frames, and converts between dates and
 * second counts. Timers are kept in a dictionary keyed by the callback delegate. doOnce, doLoop
 * and the frame variants all go through create. update must be called regularly: it fires due
 * timers and applies removals queued by clearTimer. Times are compared against getTimer, the
 * milliseconds elapsed since construction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class TimerManager
{
    /// <summary>
    /// Tick count at construction; getTimer subtracts it so that timer times start near zero.
    /// </summary>
    private int SinceStartUp;                           //程序启动的TICK		
    private DateTime dtBegin;

    public TimerManager()
    {
        SinceStartUp = System.Environment.TickCount;
        dtBegin = DateTime.Parse("1970-1-1");
    }
    public long getTime()
    {
        // Milliseconds since 1970-1-1, measured on the local clock.
        TimeSpan ts = System.DateTime.Now - dtBegin;
        long TotalMilliseconds = (long)ts.TotalMilliseconds;
        return TotalMilliseconds;
    }
    /*	
        summary>
            获取时分秒结果 ydhms
            /summary>
            param name="sec">/param>
            param name="symbol">
            不显示中文标识
            /param>
            returns>/returns>
            */

    public static String get_time_ydms(uint sec, bool symbol = false)
    {
        // Splits seconds into days, hours, minutes and seconds; for example 90061 gives 1, 1, 1,
        // 1, which becomes "1:1:1:1" when symbol is true.
        uint _d = sec / (24 * 60 * 60);
        uint _h = (sec - _d * 24 * 60 * 60) / (60 * 60);
        uint _mi = (sec - _d * 24 * 60 * 60 - _h * 60 * 60) / 60;
        uint _s = sec - _d * 24 * 60 * 60 - _h * 60 * 60 - _mi * 60;

        String str = string.Empty;
        string strd = ":";
        string strh = ":";
        string strm = ":";
        string strs = string.Empty;
        if (!symbol)
        {
            // Unless symbol is set, unit labels from the language table replace the colons, and a
            // label follows the seconds too.
            strd = SystemManager.database.GetLanguagePark("time", "day");
            strh = SystemManager.database.GetLanguagePark("time", "hour");
            strm = SystemManager.database.GetLanguagePark("time", "min");
            strs = SystemManager.database.GetLanguagePark("time", "sec");
        }
        // Zero parts are left out, so 3605 with symbol gives "1:5" and 0 gives an empty string.
        if (_d > 0)
        {
            str += (_d.ToString() + strd);
        }
        if (_h > 0)
        {
            str += (_h.ToString() + strh);
        }
        if (_mi > 0)
        {
            str += (_mi.ToString() + strm);
        }
        if (_s > 0)
        {
            str += (_s.ToString() + strs);
        }

        return str;
    }

    //程序起始TICK
    public int getTimer()
    {
        return System.Environment.TickCount - SinceStartUp;
    }

    /**延迟执行
     * @param delay 延迟时间(单位毫秒)
     * @param method 结束时的回调方法
    */
    public object doOnce(int delay, Action method, bool cover = true)
    {
        return create(false, false, delay, method, cover);
    }

    /**重复执行
     * @param delay 间隔时间(单位毫秒)
     * @param method 结束时的回调方法
    */
    public object doLoop(int delay, Action method, bool cover = true)
    {
        return create(false, true, delay, method, cover);
    }

    /**延迟执行
     * @param delay 延迟帧数
     * @param method 结束时的回调方法
                */
    public object doFrameOnce(int delay, Action method, bool cover = true)
    {
        return create(true, false, delay, method, cover);
    }

    /**重复执行
     * @param delay 间隔帧数
     * @param method 结束时的回调方法     
    */
    public object doFrameLoop(int delay, Action method, bool cover = true)
    {
        return create(true, true, delay, method, cover);
    }

    /// <summary>
    /// Lookup is by delegate, so any equal delegate for the same method and target matches.
    /// </summary>
    public bool hasTimer(Action method)
    {
        if (_handlers.ContainsKey(method))
        {
            return true;
        }

        return false;
    }

    private Dictionary<object, TimerHandler> _handlers = new Dictionary<object, TimerHandler>();
    private List<object> delllst = new List<object>(100);

    private object create(bool useFrame, bool repeat, int delay, Action method, bool cover = true)
    {
        // The callback itself is the key, so scheduling the same delegate again replaces its
        // pending timer rather than adding a second one.
        object key = new object();

        key = method;

        // A delay below 1 runs the callback at once and returns -1 instead of a key, so nothing is
        // stored.
        if (delay < 1)
        {
            method();
            return -1;
        }
        var t = new TimerHandler();
        t.userFrame = useFrame;
        t.repeat = repeat;
        t.delay = delay;
        t.method = method;

        if (useFrame)
        {
            // Each frame counts as 30 ms, so a delay of 2 frames fires 60 ms after now.
            t.exeTime = getTimer() + delay * 0.03f * 1000f;
        }
        else
        {
            t.exeTime = getTimer() + delay;
        }

        _handlers[key] = t;

        return key;

    }

    //清除定时器回调
    public void clearTimer(object method)
    {
        // Removal waits until the end of the next update, so a due timer can still fire once
        // during that update.
        delllst.Add(method);
    }

    public void ClearAll()
    {
        _handlers.Clear();
    }

    public void update()
    {
        if (_handlers != null)
        {
            // Iterates over a copy of the keys so callbacks may add or remove timers without
            // breaking enumeration; TryGetValue skips entries removed in the meantime.
            foreach (var key in new List<object>(_handlers.Keys))
            {
                TimerHandler t;
                if (!_handlers.TryGetValue(key, out t))
                {
                    continue;
                }
                if (t.repeat)
                {
                    if (t.userFrame)
                    {
                        if (getTimer() >= t.exeTime)
                        {
                            t.method();
                            // A repeat is rescheduled from the time its callback returns, so late
                            // firings shift later intervals rather than catching up.
                            t.exeTime = getTimer() + t.delay * 0.03f * 1000f;
                        }
                    }
                    else
                    {
                        if (getTimer() >= t.exeTime)
                        {
                            t.method();
                            t.exeTime = getTimer() + t.delay;
                        }
                    }
                }
                else
                {
                    // A one-shot's exeTime is set to 0 and it is removed before it runs, so it
                    // cannot fire again.
                    if (t.exeTime > 0 && getTimer() >= t.exeTime)
                    {
                        t.exeTime = 0;
                        _handlers.Remove(key);
                        t.method();


                    }
                }

            }

            // Cleared keys are removed only after enumeration ends.
            for (int i = 0; i < delllst.Count; i++)
            {
                if (_handlers.ContainsKey(delllst[i]))
                {
                    _handlers.Remove(delllst[i]);
                }
            }

            delllst.Clear();
        }

    }


    /// <summary>
    /// The epoch converted to local time, used by ConvertIntDateTime.
    /// </summary>
    private System.DateTime cacheStartTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));

    /// <summary>
    /// 需要转换的日期
    /// 格式:"2006-1-1 18:00:00"
    /// 1970年以后
    ///多少秒
    /// </summary>
    public static double ConvertDateTimeInt(System.DateTime time)
    {
        double intResult = 0;

        // Seconds from the epoch in local time; dates before it give negative results.
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        intResult = (time - startTime).TotalSeconds;

        return intResult;
    }

    public int createByYMDHMS(int y = 0, int m = 0, int d = 0, int h = 0, int min = 0, int s = 0, int ms = 0)
    {
        //处理跨月
        if (h == 24)
        {
            h = 0;
            min = 0;
            s = 0;
            DateTime tm = new DateTime(y, m, d);
            DateTime dd = tm.AddDays(1);
            y = dd.Year;
            m = dd.Month;
            d = dd.Day;
        }

        try
        {
            DateTime dt2 = new DateTime(y, m, d, h, min, s, ms);
            // The result counts seconds from 1970-1-1 09:00, not from midnight, truncated to int.
            // Invalid components make the DateTime constructor throw, and the catch rethrows the
            // exception unchanged.
            TimeSpan ss = dt2 - new DateTime(1970, 1, 1, 9, 0, 0);

            int i = (int)ss.TotalSeconds;

            return i;
        }
        catch (Exception)
        {
            throw;
        }
    }

    public DateTime ConvertIntDateTime(double d)
    {
        System.DateTime time = System.DateTime.MinValue;

        // Adds the seconds to the cached local epoch, the reverse of ConvertDateTimeInt.
        time = cacheStartTime.AddSeconds(d);

        return time;
    }


}

/// <summary>
/// Holds one scheduled callback. It records the delay in milliseconds or frames as given, whether
/// the callback repeats, and whether it counts frames. exeTime is the getTimer value, in ms, at
/// which the callback next fires.
/// </summary>
class TimerHandler
{
    public int delay;
    public bool repeat;
    public bool userFrame;
    public float exeTime;
    public Action method;
    public void clear()
    {
        method = null;
    }
}
