/// <summary>
/// A time reminder UIExperienceTip shows for a timed item (wing, ride, guard, pet): its kind, the
/// item, and the template ids offered to buy instead. A new reminder holds an empty item, so a
/// reminder never set reads item id 0.
/// </summary>
public class TmPrompt
{
	public string type;
	public BaseItemInfo item = new BaseItemInfo();
	public string[] buyitem;
}
