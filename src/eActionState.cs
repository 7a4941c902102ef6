/// <summary>Action ids AnimStateHelper.SetAction writes to the animator's action parameter.</summary>
public enum eActionState
{
	eIdleExbp = 1,
	eBirth = 2,
	eDeath = 3,
	eUnderAttack1 = 4,
	eUnderAttack2 = 5,
	eUnderAttack3 = 6,
	eMoveStateA1 = 7,
	eMoveStateA2 = 8,
	eHugRun = 9,
	eVictoryPose = 10
}
