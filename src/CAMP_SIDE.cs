/// <summary>The two camps a player can join; 0 is no camp, CAMP_RANDOM lets the game pick one.</summary>
public enum CAMP_SIDE
{
	CAMP_GOOD = 1,
	CAMP_EVIL = 2,
	CAMP_RANDOM = 3
}
