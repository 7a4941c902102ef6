using System;
using UnityEngine;

/// <summary>What an NPC is spawned from (NPCController.Spawn): its id, place and facing (nr
/// eighths of a turn), its show and leave times, and what a click on it does.</summary>
public class NPCInfo
{
	public uint nid;
	public Vector3 pos;
	public uint nr;
	public double ctm;
	public double dis_tm;
	public Action doAction;
}
