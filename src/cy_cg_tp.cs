/// <summary>
/// c2s_ply_msg.subtp of a cy_ccmd_ply_msg: which level info is asked for.
/// </summary>
public enum cy_cg_tp
{
	cg_tp_extra_info_query = 1,
	cg_tp_cltwar_info_query = 2,
}
