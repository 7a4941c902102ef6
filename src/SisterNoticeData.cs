/// <summary>
/// One notice of the corner tip (UIToolRightBottonTip): the bag item it is about, what the button
/// does (type: "item" uses it, "batchuse" uses a chosen count), the button's text key (label) and
/// the notice kind (desc, e.g. "msg_betterequip" shows the item's combat points).
/// </summary>
public class SisterNoticeData
{
	public BagItem data;
	public string type;
	public string label;
	public string desc;
}
