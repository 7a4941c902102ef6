/// <summary>The camp a new character joins; random lets the game pick one of the two.</summary>
public enum CAMP_SIDE
{
	CAMP_RANDOM = 0,
	CAMP_GOOD = 1,
	CAMP_EVIL = 2
/// <summary>The two camps a player can join; 0 is no camp, CAMP_RANDOM lets the game pick one.</summary>
	CAMP_EVIL = 2,
	CAMP_RANDOM = 3
}
