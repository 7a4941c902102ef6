/*
 * Plain data holder grouping an npcId, a monsterId and a finalMapId.
 */
using UnityEngine;

public class moveTarget
{
	public int 							npcId;
	public int 							monsterId;
	public uint							finalMapId;
}
