/// <summary>The camp a new character joins; random lets the game pick one of the two.</summary>
public enum CAMP_SIDE
{
	CAMP_RANDOM = 0,
	CAMP_GOOD = 1,
	CAMP_EVIL = 2
}
