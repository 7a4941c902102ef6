using Cross;

/// <summary>Travels the player to the cell {x, y} of map {mpid}, through the portals between.</summary>
public class AIActCrossMapMove : AIAct
{
	public AIActCrossMapMove(Variant par) : base(par)
	{
	}

	public override void Start(AImgr mgr)
	{
		mgr.SetRoute((uint)_par["mpid"], (int)_par["x"], (int)_par["y"], false, null);
	}

	public override bool Update(AImgr mgr)
	{
		return !mgr.HasRoute();
	}

	public override void OnReachPos(AImgr mgr)
	{
	}
}
