/*
 * Fills a skill tooltip with its icon, localized name and description. A learned skill shows the
 * text for its current level, and an unlearned one shows the level-1 text.
 */
using UnityEngine;

public class UIToolSkilltip : MonoBehaviour {
	public bool _isShow;
    public UISprite uispriteIcon;
    public UILabel uilabelTitle;
    public UILabel uiexplain;

    public void SetPanel(skillsInfo o)
    {
		 string lvroot = SystemManager.database.GetLanguagePark ("skill", "skill_lvl_name");
		 string skill = SystemManager.database.GetLanguagePark ("skillName", o.skid.ToString ());
       

		// When _isShow is false the widgets are left unchanged, but Show still activates the
		// object with whatever they held before.
		if(!_isShow)
        {
            return;
		}

		if(_isShow)
		{
			// The icon atlas is only fetched when none is assigned, so a later call keeps the one
			// already set.
			if(uispriteIcon.atlas == null)
				uispriteIcon.atlas =GUIManager.Instance.GetPreloadedAtlas("AllIcon_Atlas");

			if(o.islearn){

                uispriteIcon.spriteName = LoadConfigManager.svrSkillConfig.GetSkillIconName((int)o.skid);
				uilabelTitle.text = skill;
				uiexplain.text = "현재스킬:  "+UIUtility.GetContentSkill(o ,(int)o.sklvl);
			}
			else{

                uispriteIcon.spriteName = LoadConfigManager.svrSkillConfig.GetSkillIconName((int)o.skid);
				uilabelTitle.text = skill;


				uiexplain.text = "다음스킬: "+UIUtility.GetContentSkill(o ,1);
			}
		}

    
    }

    public void Show(skillsInfo o, bool isShow)
    {
        if (isShow)
        {
            SetPanel(o);

            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

	

	

}
