using System.Collections.Generic;
using Cross;

/// <summary>
/// The time checks (tmchk) of the server configs: an entry opens on days optm..cltm counted from
/// the server's opening day (cb_optm..cb_cltm from the merge day, if any), both included, and
/// within each such day from dtb to dte ({h, min, s}); a check of several entries passes when
/// one of them does. Times are server seconds; days and hours are the game's (KST, as
/// TimerManager.createByYMDHMS counts them).
/// </summary>
public static class ConfigUtility
{
    const long Day = 86400;
    const long Kst = 9 * 3600;

    public static bool check_tm(long curTm, Variant tmchk, long firstTm, long combTm)
    {
        List<Variant> chks = tmchk._arr;
        for (int i = 0; i < chks.Count; i++)
        {
            if (in_tm(curTm, chks[i], firstTm, combTm))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// When the next window opens (in seconds), or 0 while one is open (or none opens within a
    /// week). Its callers pass the server time as they hold it, in milliseconds.
    /// </summary>
    public static long next_start_tm(long curTmMs, List<Variant> tmchks, long firstTm, long combTm)
    {
        long curTm = curTmMs / 1000;
        long next = 0;
        for (int i = 0; i < tmchks.Count; i++)
        {
            if (in_tm(curTm, tmchks[i], firstTm, combTm))
            {
                return 0;
            }
            long begin = tmchks[i].ContainsKey("dtb") ? day_secs(tmchks[i]["dtb"]) : 0;
            for (int d = 0; d <= 7; d++)
            {
                long start = curTm - (curTm + Kst) % Day + d * Day + begin;
                if (start > curTm && in_tm(start, tmchks[i], firstTm, combTm))
                {
                    if (next == 0 || start < next)
                    {
                        next = start;
                    }
                    break;
                }
            }
        }
        return next;
    }

    /// <summary>Whether one entry's days (optm..cltm, cb_optm..cb_cltm) hold curTm (seconds), whatever its hours.</summary>
    public static bool check_day(long curTm, List<Variant> tmchks, long firstTm, long combTm)
    {
        for (int i = 0; i < tmchks.Count; i++)
        {
            if (in_tm(curTm, tmchks[i], firstTm, combTm, false))
            {
                return true;
            }
        }
        return false;
    }

    static bool in_tm(long tm, Variant chk, long firstTm, long combTm, bool hours = true)
    {
        tm += Kst;
        bool cb = chk.ContainsKey("cb_optm");
        if (cb || chk.ContainsKey("optm"))
        {
            long baseTm = cb ? combTm : firstTm;
            if (baseTm <= 0)
            {
                return false;
            }
            baseTm += Kst;
            long day = (tm - tm % Day - (baseTm - baseTm % Day)) / Day;
            if (day < chk[cb ? "cb_optm" : "optm"]._long)
            {
                return false;
            }
            if (chk.ContainsKey(cb ? "cb_cltm" : "cltm") && day > chk[cb ? "cb_cltm" : "cltm"]._long)
            {
                return false;
            }
        }
        if (hours && chk.ContainsKey("dtb") && chk.ContainsKey("dte"))
        {
            long secs = tm % Day;
            if (secs < day_secs(chk["dtb"]) || secs >= day_secs(chk["dte"]))
            {
                return false;
            }
        }
        return true;
    }

    static long day_secs(Variant t)
    {
        return (t.ContainsKey("h") ? t["h"]._long * 3600 : 0) + (t.ContainsKey("min") ? t["min"]._long * 60 : 0) + (t.ContainsKey("s") ? t["s"]._long : 0);
    }
}
