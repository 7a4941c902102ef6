/// <summary>How a remote player stands to the player, for the colour of its head name.</summary>
public enum AllianceType
{
	None,
	TeammateCharacter,
	EnemyCharacter
}
