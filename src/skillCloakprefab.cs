/*
 * Displays one skill slot and opens CloakTips for it on click. Awake creates a skill BagItem, and
 * both SetData overloads reinitialise it with the skill id: one takes a bare id, the other a
 * skillsInfo that is also stored. Each overload loads the icon on every call and sets the name
 * from the language table. _setMlus stores the flag that is later passed to CloakTips and sets the
 * grey state from it.
 */
using Cross;
using UnityEngine;


public class skillCloakprefab : MonoBehaviour
{
    public UISprite SkillSpite;

    public UISprite Skillframe;

    public UILabel SkillName;

    private skillsInfo _skillinfo;
    private BagItem bagitem;
    public uint id;
    private bool isActiva;

    /// <summary>
    /// SetData uses the bagitem created here, so it must not run before Awake.
    /// </summary>
    public void Awake()
    {
        bagitem = BagItem.Create(BagItemType.Skill);
    }

    public void SetData(uint id)
    {
        this.id = id;
        bagitem.Init(id);
        string skillIconName = LoadConfigManager.svrSkillConfig.GetSkillIconName((int)id);
        if (!string.IsNullOrEmpty(skillIconName) && GUIManager.Instance != null)
        {
            GUIManager.Instance._LoadTexture(skillIconName, this.SkillSpite);
        }
        Variant var = LoadConfigManager.svrSkillConfig.get_skill_conf((int)id);
        this._setSkillName(id);
    }

    public void SetData(skillsInfo data)
    {
        // A null skill leaves every field unchanged.
        if (data != null)
        {
            this._skillinfo = data;
            id = data.skid;
            bagitem.Init(id);
            string skillIconName = LoadConfigManager.svrSkillConfig.GetSkillIconName((int)data.skid);
            if (!string.IsNullOrEmpty(skillIconName) && GUIManager.Instance != null)
            {
                GUIManager.Instance._LoadTexture(skillIconName, this.SkillSpite);
            }
            Variant var = LoadConfigManager.svrSkillConfig.get_skill_conf((int)data.skid);
            this._setSkillName(data.skid);
        }
    }

    private void _setSkillName(uint id)
    {
        if (this.SkillName != null)
        {
            string txt = SystemManager.database.GetLanguagePark("skillName", id.ToString());
            this.SkillName.text = txt;
        }
    }

    /// <summary>
    /// true shows the icon in colour and false greys it; the same value is passed to CloakTips as
    /// the active flag on click.
    /// </summary>
    public void _setMlus(bool grey)
    {
        isActiva = grey;
        if (grey)
        {
            this._setlearnEff(true, true);
        }
        else
        {
            this._setlearnEff(false, true);
        }
    }

    /// <summary>
    /// isshow true always clears the grey state; otherwise isGray decides it.
    /// </summary>
    private void _setlearnEff(bool isshow, bool isGray = true)
    {
        if (isshow)
        {
            this.IsGrey(false);
        }
        else
        {
            this.IsGrey(isGray);
        }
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
        CloakTips.Instance.Show(bagitem, true, isActiva);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    
}
