/*
 * Drives a recharge panel that lists purchasable packages and shows the rewards of the chosen one.
 * On enable, GetData reads the recharge records from SystemManager.database, builds one Ybprefab
 * entry per record on the first call only, and fills each entry. creatckbag lays out five reward
 * slots, and SetItems fills them from a record and keeps that record. Recharging turns the kept
 * record into a JSON string of purchase fields for the platform SDK connector. ShowPad(true) needs
 * GetData to have built at least one entry, and SetItems needs creatckbag to have built the slots.
 */
using UnityEngine;
using System.Collections.Generic;
public class RechargePanel : PadBase {

	public Transform PrefabList,ItemsList;
	public UILabel PriceOfYB;
	public GameObject YBPrefab;
	List<Ybprefab> Ybprefabs;
    public GuiBagItem[] Items;
    int selected;
    public GuiBagItem templateBg;
    Rechargeinfo currInfo;
    /// <summary>
    /// OnEnable calls GetData on every enable, and this flag makes sure the entries are created
    /// only on the first call.
    /// </summary>
    bool first = true;
    
    public void Awake()
    {
    }

    [ContextMenu("creatckbag")]
    public void creatckbag()
    {

        // Items is cleared before the check below, so the check always passes and every call
        // destroys and rebuilds the slots.
        Items = null;
        NGUITools.DestroyChildren(ItemsList.transform);
        if (Items == null || Items.Length == 0)
        {
            Items = CreateGuiBagItems(ItemsList.transform, 5, 85);
        }
    }

    /// <summary>
    /// Places column copies of templateBg in one row, width apart on x. For example, column 5 and
    /// width 85 give x = 0, 85, 170, 255 and 340. Each copy is initialised with Maincreat and an
    /// empty icon.
    /// </summary>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
    {
        GuiBagItem[] rst = new GuiBagItem[column];


        Vector3 pos = Vector3.zero;

        for (int i = 0; i < column; ++i)
        {
            GameObject bg = GameObject.Instantiate(templateBg.gameObject) as GameObject;
            bg.transform.parent = tf;
            pos.x = width * i;
            bg.transform.localPosition = pos;
            bg.transform.localScale = Vector3.one;

            bg.transform.GetComponent<GuiBagItem>().Maincreat();
            bg.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            rst[i] = bg.transform.GetComponent<GuiBagItem>();


        }
        return rst;
    }

    protected override void OnEnable()
    {
        
        base.OnEnable();
        GetData();
        
    }

    public override void ShowPad(bool isShow)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            // Ybprefabs[0] throws if GetData has not run or found no recharge records.
            Ybprefabs[0].OnClickThis();
            gameObject.GetComponent<UIPanel>().depth = 1000;
            // The list panel's depth is one above the main panel's, so the list draws on top of
            // it.
            PrefabList.GetComponent<UIPanel>().depth = 1001;
        }
    }

    public void GetData()
    {
		for( int i=0;i<SystemManager.database.Recharges.Length;i++ )
		{
			if(first)
			{
				CreatYBprefab( SystemManager.database.Recharges.Length);
				first=false;
			}
			// Records are looked up with i+1, so database indices start at 1. Entry i stays
			// unfilled if record i+1 is null.
			Rechargeinfo a=SystemManager.database.GetRechargeIndex( i+1 );
			
			if(a!=null)
			{
				Ybprefabs[i].SetData( a,1 );
			}
		}
    }

	public void CreatYBprefab(int number)
	{
		Ybprefabs=new List<Ybprefab>();
		for(int i=0;i<number;i++)
		{
			GameObject prefab=GameObject.Instantiate(YBPrefab) as GameObject;
			prefab.transform.parent=PrefabList;
			prefab.transform.localPosition=Vector3.zero;
			prefab.transform.localScale=Vector3.one;
			prefab.SetActive(true);
			Ybprefab bp=prefab.GetComponent<Ybprefab>();
			if(i==0)
			{
				// Only the first entry's toggle starts active, so the first package begins
				// selected.
				prefab.transform.GetChild(0).GetComponent<UIToggle>().startsActive=true;
				
			}
			Ybprefabs.Add(bp);
		}
	}
	
	public void SetRechargeYB(int mprice)
	{
		PriceOfYB.text=mprice.ToString();
	}
	
	public void SetItems(Rechargeinfo info)
	{
		
		// Each of the five fixed slots is shown only when its item id is above zero and is hidden
		// otherwise. Items must therefore hold at least five slots.
		if(info.item1>0)
		{
			Items[0].gameObject.SetActive(true);
			Items[0].SetValue(info.item1);
			Items[0].SetItemNum(info.item1cnt,0);
		}
		else
		{
            Items[0].gameObject.SetActive(false);
		}
		if(info.item2>0)
		{
            Items[1].gameObject.SetActive(true);
            Items[1].SetValue(info.item2);
            Items[1].SetItemNum(info.item2cnt,0);
		}
		else
		{
            Items[1].gameObject.SetActive(false);
		}
		if(info.item3>0)
		{
            Items[2].gameObject.SetActive(true);
            Items[2].SetValue(info.item3);
            Items[2].SetItemNum(info.item3cnt,0);
		}
		else
		{
            Items[2].gameObject.SetActive(false);
		}
		if(info.item4>0)
		{
            Items[3].gameObject.SetActive(true);
            Items[3].SetValue(info.item4);
            Items[3].SetItemNum(info.item4cnt,0);
		}
		else
		{
            Items[3].gameObject.SetActive(false);
		}
		if(info.item5>0)
		{
            Items[4].gameObject.SetActive(true);
            Items[4].SetValue(info.item5);
            Items[4].SetItemNum(info.item5cnt,0);
		}
		else
		{
            Items[4].gameObject.SetActive(false);
		}
        // The record is kept so that Recharging can build its request from the last package passed
        // in here.
        currInfo = info;
	}



	
	
	public void Close()
	{
		ShowPad(false);
	}
	

    public void Recharging()
    {
        // With no record kept, no request is sent, but the sound below still plays.
        if (currInfo != null)
        {
            Dictionary<string, string> mybuycoin = new Dictionary<string, string>();
            mybuycoin.Add("roleID", PlayerManager.characterInfo.cid.ToString());
            mybuycoin.Add("itemID", currInfo.id.ToString());//游戏内商品ID
            mybuycoin.Add("googleID", currInfo.gid.ToString());
            mybuycoin.Add("billTitle", "购买" + currInfo.ReturnYB + "元宝");
            mybuycoin.Add("zoneID", SystemManager.sid.ToString());
            mybuycoin.Add("productId", currInfo.id.ToString());//游戏内商品ID
            mybuycoin.Add("productName", currInfo.ReturnYB + "元宝");
            mybuycoin.Add("productDesc", currInfo.ReturnYB + "元宝");
            mybuycoin.Add("price", currInfo.Price.ToString());
            mybuycoin.Add("coinNum", PlayerManager.characterInfo.yb.ToString());
            mybuycoin.Add("buyNum", "1");
            mybuycoin.Add("currency", "元宝");
            mybuycoin.Add("rate", "10");
            mybuycoin.Add("extension", string.Empty);
            // Both itemID and productId carry the in-game package id, and the title and name
            // fields are built from ReturnYB.
            string UrlPara = UIUtility.ConvertToJSON(mybuycoin);
            PlatformSdkManager.Instance.Connector.ExchangeGoods(UrlPara);
        }

        
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        
    }

}
