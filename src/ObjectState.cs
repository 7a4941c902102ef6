/// <summary>What a unit is doing now (BaseController.ObState).</summary>
public enum ObjectState
{
	Idel,
	Run,
	Attack,
	Jump,
	Born,
	Death,
	Knockdown,
	Push,
	Stun
}
