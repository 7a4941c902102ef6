/*
 * Holds one NPC row mapped from table columns, and on request gathers its up to three sound
 * columns into a list.
 */
using System.Collections.Generic;

/// <summary>One row of the NPC table.</summary>
public class NpcData
{
    [ColumnMapping("id")]
    public int id;
    [ColumnMapping("name")]
    public string name;
    [ColumnMapping("modelId")]
    public int modelId;
    [ColumnMapping("modelscale")]
    public float modelscale;
    [ColumnMapping("radius")]
    public float radius;
    [ColumnMapping("achieveName")]
    public string achieveName;
    [ColumnMapping("soundName1")]
    public string soundName1;
    [ColumnMapping("soundName2")]
    public string soundName2;
    [ColumnMapping("soundName3")]
    public string soundName3;

    /// <summary>The NPC's sounds that are set, in column order.</summary>
    public List<string> GetSoundNames()
    {
        // A fresh list is built on each call, so callers may change it freely. Null or empty sound
        // columns are skipped, so with only soundName1 and soundName3 set the result holds those
        // two, in that order.
        List<string> names = new List<string>();
        if (!string.IsNullOrEmpty(soundName1))
            names.Add(soundName1);
        if (!string.IsNullOrEmpty(soundName2))
            names.Add(soundName2);
        if (!string.IsNullOrEmpty(soundName3))
            names.Add(soundName3);
        return names;
    }
}
