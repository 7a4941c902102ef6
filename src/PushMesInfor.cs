/*
 * Holds one push message row whose fields are bound to named columns through ColumnMapping.
 */
using UnityEngine;

[System.Serializable]
public class PushMesInfor {

    [ColumnMapping("Id")]
    public int id;
    [ColumnMapping("Type")]
    public int type;
    [ColumnMapping("Title")]
    public string title;
    [ColumnMapping("Content")]
    public string content;
    [ColumnMapping("Hour")]
    public int hour;
    [ColumnMapping("Minutes")]
    public int minutes;
    [ColumnMapping("Seconds")]
    public int seconds;
    /// <summary>
    /// Matches the seven mapped columns above.
    /// </summary>
    public static int Length = 7; 
}
