/// <summary>How hard a hit knocks a monster back, picking its hit reaction (AnimStateHelper).</summary>
public enum eBeatdownType
{
	Great = 1,
	Middle = 2,
	Small = 3
}
