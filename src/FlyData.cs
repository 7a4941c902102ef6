/// <summary>
/// Plain holder for one flight's state; callers set every field directly.
/// </summary>
public class FlyData
{
	public int upHeight;//上升到这个高度
	public long startTime; //开始飞的时间
	public int totalTime;//这次飞行花多长时间
    //是否在飞
	public bool flying;

	public float fStartPosx;
	public float fStartPosy; 

	public float fEndPosx;
	public float fEndPosy;

	//任务的id,保存任务的id，到达 的时候通知任务
	public int misId;

}
