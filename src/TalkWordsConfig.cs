/// <summary>One row of the spoken lines by audio table.</summary>
public class TalkWordsConfig
{
    [ColumnMapping("audioName")]
    public string audioName;
    [ColumnMapping("speakWords")]
    public string speakWords;
    [ColumnMapping("speakTime")]
    public float speakTime;
}
