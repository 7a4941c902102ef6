/*
 * Shows a result pad listing item ids with counts, but only while needshow is set; each call
 * clears needshow, even when nothing is shown.
 */
using UnityEngine;
using System;

public class GetItmSuccess : PadBase
{
	public GameObject SussesPage;
	
	public Transform ItemContent;
	
	public bool needshow = false;

	public void _setItems(string items)
	{
		if(needshow)
		{
			if(!string.IsNullOrEmpty(items) && items != null)
			{
				ShowPad(true);
				// Reads comma-separated id,count pairs: "1001,3,2002,1" fills two rows, 1001 ×3
				// and 2002 ×1. Integer division drops an unpaired last value, and rows beyond the
				// pairs stay hidden.
				string[] alldata = items.split(",");
				for(int j = 0;j< ItemContent.childCount;j ++){
					ItemContent.GetChild(j).gameObject.SetActive(false);}
				for (int z = 0;z< alldata.Length/2;z++)
				{
					ItemContent.GetChild(z).GetChild(0).GetComponent<GuiBagItem>().SetValue(Convert.ToInt32(alldata[2*z]));
					ItemContent.GetChild(z).GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("itemname",alldata[2*z]);
					ItemContent.GetChild(z).GetChild(2).GetComponent<UILabel>().text = "X"+alldata[2*z+1];
					ItemContent.GetChild(z).gameObject.SetActive(true);
				}
			}
			needshow = false;
		}
	}
	
	public void OnclickClose()
	{
		ShowPad(false);
	}
}
