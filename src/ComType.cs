/// <summary>Who asks for a player's details, so the reply goes back to it.</summary>
public enum ComType
{
	HALL_RANK = 1
}
