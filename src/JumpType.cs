/// <summary>Kind of a crossing jump: straight, through a mid point, or up, across and down.</summary>
public enum JumpType
{
	Normal,
	Middle,
	UpDown
}
