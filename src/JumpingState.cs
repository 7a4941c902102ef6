/// <summary>Phase of a crossing jump or wing flight (MovCharacterController).</summary>
public enum JumpingState
{
	None,
	JumpNormal,
	JumpToMiddle,
	JumpFromMiddle,
	JumpUp,
	JumpMove,
	JumpDown,
	jumpOver
}
