/// <summary>The item config positions a character model shows: right-hand weapon, clothing and the pet.</summary>
public enum enum_eqp_pos
{
	epos_clothing = 3,
	epos_weapon_right = 6,
	epos_bao = 10
}
