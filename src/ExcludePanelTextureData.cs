/*
 * Serializable record pairing an integer id with an atlas name, each field tagged with a
 * column-mapping attribute.
 */
using System;

[Serializable]
public class ExcludePanelTextureData
{
    [ColumnMappingAttribute("编号")] public int id;

    [ColumnMappingAttribute("图集名称")] public string atlasName;
}
