/*
 * Plain data holder: a uint id, a flag, and lists of msg_ques and msg_itm entries.
 */
using System.Collections.Generic;


public class curr_feed_back
{
    public uint id;
    public bool isgot;
    public List<msg_ques> ques;
    public List<msg_itm> ques_itm;
}
