/// <summary>
/// Plain holder for info text, an integer type, a float time and the isMon flag.
/// </summary>
public class moneyInfoData {
    public string info;
    public int type;
    public float time;
    public bool isMon;
}
