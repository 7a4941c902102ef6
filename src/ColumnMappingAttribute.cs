using System;

/// <summary>Names the table column a row field is read from (CsvImporter).</summary>
[AttributeUsage(AttributeTargets.Field)]
public class ColumnMappingAttribute : Attribute
{
    public readonly string ColumnName;

    public ColumnMappingAttribute(string columnName)
    {
        ColumnName = columnName;
    }
}
