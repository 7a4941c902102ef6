using Cross;

/// <summary>An AI state run by AImgr on every tick of auto-play (process), set up from its
/// parameters (_par).</summary>
public abstract class AIStateBase
{
	protected Variant _par;

	public abstract void process();
}
