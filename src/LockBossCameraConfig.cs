/// <summary>One row of the boss lock camera settings table.</summary>
public class LockBossCameraConfig
{
}
