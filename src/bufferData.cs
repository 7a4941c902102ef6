/// <summary>
/// The look ModePanel last built a challenger's model with (cid, clothing, right-hand weapon, the
/// education flags, pet), kept to build it again only when the look changes.
/// </summary>
public class bufferData
{
	public uint cid;
	public int clothing;
	public int weapon_right_;
	public bool isEduCloth;
	public bool isEduWeapon;
	public int BaoBao_id;
}
