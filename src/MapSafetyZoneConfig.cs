using UnityEngine;

/// <summary>One row of the safety zone table: a point of a map's safety zone.</summary>
public class MapSafetyZoneConfig
{
    [ColumnMapping("mapid")]
    public int mapid;
    [ColumnMapping("pos")]
    public Vector2 pos;
}
