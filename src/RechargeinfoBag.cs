/// <summary>One row of the recharge package table: a product (id, store id gid, price, gold returned, picture key) and up to five items given with it.</summary>
public class RechargeinfoBag
{
    [ColumnMapping("id")]
    public int id;
    [ColumnMapping("gid")]
    public string gid;
    [ColumnMapping("Price")]
    public int Price;
    [ColumnMapping("ReturnYB")]
    public int ReturnYB;
    [ColumnMapping("pic")]
    public string pic;
    [ColumnMapping("item1")]
    public int item1;
    [ColumnMapping("item1cnt")]
    public int item1cnt;
    [ColumnMapping("item2")]
    public int item2;
    [ColumnMapping("item2cnt")]
    public int item2cnt;
    [ColumnMapping("item3")]
    public int item3;
    [ColumnMapping("item3cnt")]
    public int item3cnt;
    [ColumnMapping("item4")]
    public int item4;
    [ColumnMapping("item4cnt")]
    public int item4cnt;
    [ColumnMapping("item5")]
    public int item5;
    [ColumnMapping("item5cnt")]
    public int item5cnt;
}
