/*
 * Shows a panel of up to three event entries. Each time the panel is enabled, it decides which
 * entries are visible from the player's level and the server time, then stacks the visible ones
 * from the top. Its buttons open other pads: the shop, a shop tab or the taiji pad. Before opening
 * them, they store a PadBase callback that calls the Lua function
 * Pad_NewServerActive.FirstTitleClick with 2.
 */
using UnityEngine;
using Cross;
using IgaworksUnityAOS;
using LuaInterface;

public class Pad_NewServerActive : PadBase
{
    public TitleShow thisTitleShow;
	public GameObject New ;
	public GameObject Charge;
	public GameObject ZJactive;
	
	public UIGrid titleGrid;
	
		/// <summary>
		/// Visibility and layout are recomputed before the base enable logic runs, so each
		/// reopening reflects the current level and server time.
		/// </summary>
		protected override void OnEnable()
	{
		CheckToggleShow();
		base.OnEnable();
	}
	private void CheckToggleShow()
	{
		IgaworksUnityPluginAOS.Adbrix.retention("menu_system_event");
		// Config page (6, 1) gates the Charge entry and page (6, 2) gates New. An entry shows once
		// the level reaches OpenLevel, e.g. level 20 with OpenLevel 20 is shown and level 19 is
		// not.
		OpenSystemPageData chargeopendata = SystemManager.database.getOpenSystemPageDataById(6, 1);
		if (PlayerManager.characterInfo.level < chargeopendata.OpenLevel)
		{
			Charge.SetActive(false);
		}
		else
		{
			Charge.SetActive(true);			
		}
		chargeopendata = SystemManager.database.getOpenSystemPageDataById(6, 2);
		if (PlayerManager.characterInfo.level < chargeopendata.OpenLevel)
		{
			New.SetActive(false);
		}
		else
		{
			New.SetActive(true);
		}
	    Cross.Variant activity_config = LoadConfigManager.svrGeneralConfig.GetNewactivityConfig();
	    Cross.Variant active_controll1 = GameDataManager.activityData.set_time_str(activity_config);
		// If the config yields no data or has no act_over key, ZJactive keeps whatever active
		// state it already had.
		if(active_controll1 != null)
	    {
			long real_time = NetSocket.Connection.cur_server_tm;
			if(active_controll1.ContainsKey("act_over"))
			{
				// act_over is parsed from its string into a number and compared with the current
				// server time. Zero or more remaining keeps the entry visible.
				long end_time = long.Parse(active_controll1["act_over"]._str) - real_time;
				if(end_time >= 0)
				{
					ZJactive.SetActive(true);
				}
				else
				{
					ZJactive.SetActive(false);
				}
			}
	    }
		// Visible entries are packed top-down in 114-unit steps at y -4, -118 and -236. ZJactive
		// is always repositioned, even when it is hidden.
		if(New.activeSelf == false)
		{
			if(Charge.activeSelf == false)
			{
				ZJactive.transform.localPosition = new Vector3(0,-4f,0);
			}
			else
			{
				Charge.transform.localPosition = new Vector3(0,-4f,0);
				ZJactive.transform.localPosition = new Vector3(0,-118f,0);
			}
		}
		else
		{
			if(Charge.activeSelf == false)
			{
				New.transform.localPosition = new Vector3(0,-4f,0);
				ZJactive.transform.localPosition = new Vector3(0,-118f,0);
			}
			else
			{
				New.transform.localPosition = new Vector3(0,-4f,0);
				Charge.transform.localPosition = new Vector3(0,-118f,0);
				ZJactive.transform.localPosition = new Vector3(0,-236f,0);
			}
		}
	}
	
		protected override void OnDisable()
	{
		base.OnDisable();
	}
	public void Closed()
	{
		ShowPad(false);
	}
	public void GotoCharge()
	{
		PadBase.needCallBack = true;
		// The callback is only stored in PadBase here; when it runs depends on PadBase.
		PadBase.callback = delegate()
		{
			LuaBindingManager.CallLuaFunction("Pad_NewServerActive.FirstTitleClick", new object[]{2});
		};
		// Toggle 2 is selected before showing, so the shop opens on that tab.
		GUIManager.PadShop.SetCurrentToggle(2);
		GUIManager.PadShop.ShowPad(true);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
	public void GotoBShop()
	{
		PadBase.needCallBack = true;
		PadBase.callback = delegate()
		{
			LuaBindingManager.CallLuaFunction("Pad_NewServerActive.FirstTitleClick", new object[]{2});
		};
		// This shows the shop with the extra argument 4 instead of selecting a toggle first.
		GUIManager.PadShop.ShowPad(true, 4);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
	
	public void OpenGetAwdSucess()
	{
		
	}
	
    public void GotoTaiji()
    {
		PadBase.needCallBack = true;
		PadBase.callback = delegate()
		{
			LuaBindingManager.CallLuaFunction("Pad_NewServerActive.FirstTitleClick", new object[]{2});
		};
		GUIManager.taijiPan.ShowPad(true);
	}
	
/// <summary>
/// Reports whether this pad's own GameObject is active.
/// </summary>
public bool IsOpenSituation()
    {
        if (this.gameObject.activeSelf)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
