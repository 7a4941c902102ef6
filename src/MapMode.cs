/// <summary>The modes of a battle map, as the server numbers them.</summary>
public enum MapMode
{
	MODE_A = 1,
	MODE_B = 2,
	MODE_C = 3,
	MODE_D = 4
}
