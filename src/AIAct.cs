using Cross;

/// <summary>
/// One order AImgr carries out (walk somewhere, travel to another map, kill a unit), made from its
/// parameters. Start runs once; Update runs every frame until it returns true (done);
/// OnReachPos is told when the walk it started has arrived.
/// </summary>
public abstract class AIAct
{
	protected Variant _par;
	protected bool _reached;

	protected AIAct(Variant par)
	{
		_par = par;
	}

	public abstract void Start(AImgr mgr);

	public virtual bool Update(AImgr mgr)
	{
		return _reached;
	}

	public virtual void OnReachPos(AImgr mgr)
	{
		_reached = true;
	}
}
