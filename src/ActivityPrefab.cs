/*
 * Fills one activity entry in the activity hall list and hands its data to the hall panel when
 * clicked. SetInfo stores the strings and the activity Variant, turns the grey overlay on when
 * isopen is 2, and then runs each setter in turn. SetUITexture picks a texture, an output
 * description and a display label from the activity name. The texture loads asynchronously and
 * arrives through a callback. OnClickAct later reads the stored Variant and writes the selection
 * into GUIManager.ActivityHallPanel.
 */
using UnityEngine;
using System;
using Cross;

public class ActivityPrefab : MonoBehaviour
{
    public UILabel actName;
    public UILabel actTime;
    public UILabel isAttend;
    public UITexture Uitexture;
	public UISprite greybg;
	public UILabel output;
    private string _actName;
    private string _actTime;
    private string _isAttend;
    public string _Uitexture = null;
	public bool IsShowGrey = false;
    private Variant _data;

    // 名字
    public void SetPrefabName()
    {
    }

    // 是否报名
    public void SetIsAttend()
    {
        // An empty or null value leaves the label showing whatever text it already had.
        if (!_isAttend.IsNullOrEmpty())
        {
            isAttend.text = _isAttend;
        }
    }

    // 开启时间
    public void SetTimeStr()
    {
        if (!_actTime.IsNullOrEmpty())
        {
            actTime.text = _actTime;
        }
    }

    // 设置icon
    public void SetUITexture(string name)
    {
        // An empty name changes nothing, so the texture, output and name labels keep their earlier
        // values.
        if (!name.IsNullOrEmpty())
        {
            switch (name)
            {
                case "公会战":
				// The texture is set later, in _setBGTexeutre, when the load completes.
				LuaHelper.LoadTexture("activity_mpz", _setBGTexeutre);
					output.text = SystemManager.database.GetLanguagePark("newpanel","output1");
                    actName.text = "길드전";
                    break;
                case "联盟战":
				LuaHelper.LoadTexture("activity_zxzbz", _setBGTexeutre);
					output.text = SystemManager.database.GetLanguagePark("newpanel","output2");
                    actName.text = "세력전";
                    break;
                case "遗迹试炼":
				LuaHelper.LoadTexture("activity_jhpd", _setBGTexeutre);
					output.text = SystemManager.database.GetLanguagePark("newpanel","output3");
                    actName.text = "유적시험";
                    break;
                case "魔龙金窟":
				LuaHelper.LoadTexture("activity_qzbg", _setBGTexeutre);
					output.text = SystemManager.database.GetLanguagePark("newpanel","output4");
					actName.text = "마룡의 금굴";
                    break;
                // The double variant reuses the same texture and output key as the plain one and
                // differs only in its label.
                case "双倍魔龙金窟":
				LuaHelper.LoadTexture("activity_qzbg", _setBGTexeutre);
					output.text = SystemManager.database.GetLanguagePark("newpanel","output4");
                    actName.text = "2배 마룡의 금굴";
                    break;
                case "最强王者":
				LuaHelper.LoadTexture("activity_wlxz", _setBGTexeutre);
					output.text = SystemManager.database.GetLanguagePark("newpanel","output5");
                    actName.text = "최강자";
                    break;
                case "恶魔广场":
				LuaHelper.LoadTexture("activity_xlzd", _setBGTexeutre);
					output.text = SystemManager.database.GetLanguagePark("newpanel","output6");
                    actName.text = "악마의 광장";
                    break;
                default:
                    // An unknown name is logged, and all three visuals are left untouched.
                    Debug.LogError("在线活动名字：" + name);
                    break;
            }
        }

    }
    
	public void SetGrey()
	{
		if (IsShowGrey) 
		{
			greybg.gameObject.SetActive(true);
		} else 
		{
			greybg.gameObject.SetActive(false);
		}
	}
    // 整体设置prefab信息
    public void SetInfo(string name, string time, string texturename, string attend, Variant data)
    {
        _data = data;
        _actName = name;
        _actTime  =time;
        _isAttend = attend;
        _Uitexture = texturename;


		// Only isopen 2 greys the entry. Values 0, 1 and any other number leave it in colour.
		if (data["isopen"]._int != 2) 
		{
			IsShowGrey = false;
		} else 
		{
			IsShowGrey = true;	
		}

        SetPrefabName();
        SetIsAttend();
        SetTimeStr();
        // SetGrey must run after this assignment, because it reads IsShowGrey.
        SetUITexture(_Uitexture);
		SetGrey();
    }


    // 活动打开
    public void OnClickAct()
    {
        // SetInfo has not run yet, so the click does nothing.
        if (_data == null)
            return;

        // The join button shows for isopen 1 or 2 and hides for 0 or any other value.
        if (_data["isopen"]._int == 0) 
        {
            GUIManager.ActivityHallPanel.JoinIn.SetActive(false);
        } 
        else if (_data["isopen"]._int == 1) 
        {
            GUIManager.ActivityHallPanel.JoinIn.SetActive(true);
        }  
        else if (_data["isopen"]._int == 2) 
        {
            GUIManager.ActivityHallPanel.JoinIn.SetActive(true);
        } else 
        {
            GUIManager.ActivityHallPanel.JoinIn.SetActive(false);
        }

        // The parent object's name must be an integer string, or Convert.ToInt32 throws.
        GUIManager.ActivityHallPanel.ActIndex = System.Convert.ToInt32(this.gameObject.transform.parent.name);

        GUIManager.ActivityHallPanel.currAct = _data;
        // ActIndex and currAct are assigned first, because ShowItems runs after them and the panel
        // needs both.
        GUIManager.ActivityHallPanel.ShowItems();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
    }


    protected void OnDisable()
    {
    }

    private void _setBGTexeutre(Texture2D txt)
    {
        // A failed load passes null, and the current texture is kept.
        if (txt != null)
            this.Uitexture.mainTexture = txt;
    }
}
