/*
 * Displays one active skill as an icon, a name and a grey state, and opens its tooltip when
 * clicked. SetData stores the skill for the click handler, sets the name from the language table,
 * loads the icon texture once, and greys the icon and frame while the skill is not learned.
 */
using System;
using Cross;
using UnityEngine;

public class actskillprefab : MonoBehaviour
{
    public UISprite SkillSpite;

    public UISprite Skillframe;

    public UILabel SkillName;

    private skillsInfo curdata;

    /// <summary>
    /// Stays true until an icon name is found and loaded, so a failed lookup is tried again on the
    /// next SetData. After that, later calls never reload the icon, even for a different skill.
    /// </summary>
    private bool _firstset = true;

    public void SetData(skillsInfo data)
    {
        this.curdata = data;
        this._setSKspritename();
        this._setSkillName(SystemManager.database.GetLanguagePark("skillName", data.skid.ToString()));
        if (this._firstset)
        {
            string skillIconName = LoadConfigManager.svrSkillConfig.GetSkillIconName((int)data.skid);
            if (!string.IsNullOrEmpty(skillIconName) && (UnityEngine.Object)GUIManager.Instance != (UnityEngine.Object)null)
            {
                GUIManager.Instance._LoadTexture(skillIconName, this.SkillSpite);
                this._firstset = false;
            }
        }
        if (!data.islearn)
        {
            this.IsGrey(true);
        }
        else
        {
            this.IsGrey(false);
        }
    }

    private void _setSkillName(string txt)
    {
        if (this.SkillName != null)
        {
            this.SkillName.text = txt;
        }
    }

    private void _setSKspritename()
    {
    }

    public void IsGrey(bool flag)
    {
        if (flag)
        {
            this.SkillSpite.SetGray(true);
            this.Skillframe.SetGray(true);
        }
        else
        {
            this.SkillSpite.SetGray(false);
            this.Skillframe.SetGray(false);
        }
    }

    public void OnClickSkill()
    {
        UIToolTipManager.Instance.ShowPad(true, this.curdata);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
}
