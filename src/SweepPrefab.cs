/*
 * Shows one sweep row from a Variant whose entry 4 carries the chapter, pass, floor and
 * current-state fields, and remembers the chapter so the sweep button can ask the copy map to buy
 * and sweep it.
 */
using UnityEngine;
using Cross;

public class SweepPrefab : MonoBehaviour {
    public UISprite DayIndex;
    public UILabel desc;
    public GameObject sweepBtn;
    public GuiBagItem guibagitem;
    int cha;
    public void SetData(Variant data)
    {
        
        // Award IDs are read from the top level of data, not from entry 4.
        if (guibagitem!=null)
        {
            _setbagitem(PlayerManager.characterInfo.sex,data);
        }
       
        _setDayIndex(data[4]["cahpter"]._int32);
        cha = data[4]["cahpter"]._int32;
        if (!data[4]["pass"]._bool)
        {
            string pass = SystemManager.database.GetLanguagePark("multiLvlInfo", "passP");
            _setdesc(pass);
            sweepBtn.gameObject.SetActive(false);

        }
        else
        {
            string  sweepP = string.Empty;
            sweepP = SystemManager.database.GetLanguagePark("multiLvlInfo", "canSweep");
            sweepP = DebugTrace.Printf(sweepP, data[4]["maxfloor"]._str);
            _setdesc(sweepP);
            sweepBtn.gameObject.SetActive(true);
        }

        // This block runs after the pass check and overrides its text and button: for the current
        // chapter the sweepable floor is floor minus one, so floor 4 shows 3, and floor 1 gives 0
        // and hides the button.
        if (data[4]["cur"]._bool)
        {
            string sweepP = string.Empty;
            sweepP = SystemManager.database.GetLanguagePark("multiLvlInfo", "canSweep");
            sweepP = DebugTrace.Printf(sweepP, (data[4]["floor"]._int32-1).ToString());
            _setdesc(sweepP);
            sweepBtn.gameObject.SetActive(true);

            if ((data[4]["floor"]._int32-1)==0)
            {
                sweepBtn.gameObject.SetActive(false);
            }
        }
        
    }

    void _setbagitem(uint sex, Variant _data)
    {
        // Sex 0 selects the awdID_b award, and any other value selects the awdID_g one.
        if (sex==0)
        {
            guibagitem.SetValue(_data["awdID_b"]._int32);
        }
        else
        {
            guibagitem.SetValue(_data["awdID_g"]._int32);
        }
    }

    void _setDayIndex(int cahpter)
    {
        // The chapter number itself is used as the sprite name.
        if (DayIndex!=null)
        {
            DayIndex.spriteName = cahpter.ToString();
        }
    }

    void _setdesc(string str)
    {
        if (desc!=null)
        {
            desc.text = str;
        }
    }

    /// <summary>
    /// Uses the chapter cached by the last SetData call.
    /// </summary>
    public void sweep()
    {
        GUIManager.pad_CopyMap.buycntAndSweep(cha);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        if (GUIManager.pad_CopyMap._NineContent.gameObject.activeSelf)
        {
            GUIManager.pad_CopyMap._NineContent.ModelTrans.gameObject.SetActive(false);
        }
    }
   
}
