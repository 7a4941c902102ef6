/*
 * Plain data holder of uint step, gate, timer and count fields plus a msg_richmanlog list.
 */
using System.Collections.Generic;


public class rich__man_data
{
    public uint cur_gate;
    public uint cur_step;
    public uint mov_to_step;
    public uint next_throw_tm;


    public uint bndyb_buy_cnt;
    public uint richman_leftcnt;

    /// <summary>
    /// Has no initializer, so it stays null until something assigns it.
    /// </summary>
    public  List<msg_richmanlog> richmanlog;
}
