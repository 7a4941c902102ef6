/// <summary>
/// c2s_ply_msg.tp of the level (copy) commands.
/// </summary>
public enum cy_ccmd_tp
{
	cy_ccmd_ply_msg = 26,
}
