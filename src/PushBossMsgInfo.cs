/// <summary>
/// One local notification BossPushMesMgr schedules for a boss respawn: its id, title, text, kind
/// (PushMesEnum) and when it is due (FileTime ticks).
/// </summary>
public class PushBossMsgInfo
{
	public int id;
	public string title;
	public string content;
	public int type;
	public long deletaseconds;
}
