/// <summary>One row of the names for a new character table.</summary>
public class SurnameLibrary
{
    [ColumnMapping("Surname")]
    public string Surname;
    [ColumnMapping("boy_name")]
    public string boy_name;
    [ColumnMapping("girl_name")]
    public string girl_name;
}
