/*
 * Displays one shop entry, either a recharge option or a bundle, and stores its record. On click,
 * it passes the record to PadShop.SetItems and plays a click sound. The type set by the chosen
 * SetData overload decides which stored record is sent.
 */
using UnityEngine;


public class Ybprefab : MonoBehaviour {
	
	public UISprite 	  YbName;
	public UILabel          RMB;
	
	
	public UILabel     itemName;
	
	public GameObject     Sclect;
	
	public UILabel         Pirce;
	
	Rechargeinfo _Rechargeinfo;
	
	RechargeinfoBag _Rechargeinfo1;
	int            _price;
	
	int type;

	public void SetData(Rechargeinfo data ,int type_ = 1)
	{
		type = type_;
		_Rechargeinfo = data;
		_price = data.Price;
		string Retrunyb;
		Retrunyb = data.ReturnYB.ToString();
		string  yb = "";
		// Each digit of ReturnYB becomes its own tag, e.g. 300 gives [p3][p0][p0].
		for(int i = 0 ; i < Retrunyb.Length ; ++i)
		{
			yb += string.Format("[p{0}]",Retrunyb[i]);
		}
		RMB.text = yb;
		
		// The sprite name joins a fixed prefix with this object's own name.
		YbName.spriteName = "礼包等级" + gameObject.name;
		itemName.gameObject.SetActive(false);
		RMB.MakePixelPerfect();
		YbName.MakePixelPerfect();
			
		// The price is split into thousands and remainder. e.g. 5500 gives 5 and 500 and shows
		// ₩5,500; 10000 gives 10 and 0 and shows ₩10,000.
		int b = data.Price / 1000;
		int c = data.Price % 1000;
		
		if(c != 0)
		{
			Pirce.text = "₩" + b + "," +  c;
		}
		else
		{
			Pirce.text = "₩" + b + "," +  c + "00" ;
		}		
		
	}
	public void SetData(RechargeinfoBag data ,int type_ = 2)
	{
		type = type_;
		_Rechargeinfo1 = data;
		_price = data.Price;
		
		itemName.gameObject.SetActive(true);
		itemName.text = SystemManager.database.GetLanguagePark("onlineshop","package_starter");
		
		// Bundles hide the amount label and its sibling named Sprite, and show the bundle's own
		// picture instead.
		RMB.transform.parent.FindChild("Sprite").gameObject.SetActive(false);
		RMB.gameObject.SetActive(false);
		YbName.spriteName = data.pic;
		RMB.MakePixelPerfect();
		YbName.MakePixelPerfect();
			
		int b = data.Price / 1000;
		int c = data.Price % 1000;
		
		if(c != 0)
		{
			Pirce.text = "₩" + b + "," +  c;
		}
		else
		{
			Pirce.text = "₩" + b + "," +  c + "00" ;
		}		
	}
	public void OnClickThis()
	{
		// type 1 sends the recharge record and type 2 the bundle; any other value does nothing.
		if(type == 1)
		{
			GUIManager.PadShop.SetItems(_Rechargeinfo);
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		}
		if(type == 2)
		{
			GUIManager.PadShop.SetItems(_Rechargeinfo1);
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		}
	}
}
