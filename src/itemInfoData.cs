/// <summary>
/// Plain holder for info text together with an item id, a count and a float time.
/// </summary>
public class itemInfoData {
    public string info;
    public int itemId;
    public int itemCnt;
    public float time;
}
