/// <summary>Animator states AnimStateHelper enters and leaves; the values match its state indexes.</summary>
public enum eAnimatorState
{
	Idle = 0,
	Born = 1,
	Death = 2,
	UnderAttack = 3,
	RunForward = 4,
	Attack = 5,
	KnockDown = 6,
	Idle1 = 10,
	Stun = 11,
	Push = 12
}
