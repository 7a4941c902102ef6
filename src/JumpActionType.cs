/// <summary>Kind of a jump action row (JumpActionConfig.JumpActionType): the step of a crossing
/// jump it animates.</summary>
public enum JumpActionType
{
	normal = 0,
	jumptomiddle = 1,
	jumpfrommiddle = 2,
	Up = 3,
	fly = 4,
	down = 5
}
