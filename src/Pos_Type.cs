/// <summary>The parts a cloak education item dresses.</summary>
public enum Pos_Type
{
	Type_身体 = 1,
	Type_武器 = 2,
	Type_坐骑 = 3
}
