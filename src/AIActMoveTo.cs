using Cross;

/// <summary>Walks the player to the cell {x, y} of the current map.</summary>
public class AIActMoveTo : AIAct
{
	public AIActMoveTo(Variant par) : base(par)
	{
	}

	public override void Start(AImgr mgr)
	{
		mgr.WalkTo((int)_par["x"], (int)_par["y"]);
	}
}
