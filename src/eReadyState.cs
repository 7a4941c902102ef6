/// <summary>How a character moves and stands: on foot, riding, with the mount hidden, carrying
/// an NPC, dashing, flying or swimming (BaseController.readyState).</summary>
public enum eReadyState
{
	Normal,
	Mount,
	HideMount,
	HugNpc,
	Fast,
	Fly,
	Swimming
}
