/// <summary>
/// What ToMarry needs to show one partner's model and name: class, sex, clothing and weapon
/// template ids.
/// </summary>
public class charaInfo
{
	public string Name;
	public int carr;
	public uint sex;
	public uint clothid;
	public int weapoinid;
}
