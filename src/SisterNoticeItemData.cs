/// <summary>
/// The goods of an experience upgrade UIExperienceTip keeps (the ride trial); the panel reads
/// nothing of it yet.
/// </summary>
public class SisterNoticeItemData
{
}
