/*
 * Handles clicks on a panel slot and publishes itself through a static instance set in Awake.
 * LockImgSystem puts the slot into an unlocked state marked by one specific lockLab text. A click
 * in that state opens skill panel pad 4 and clears the lock image and text, while two other label
 * texts open a tip panel with a fixed icon.
 */
using Cross;
using UnityEngine;

public class skillPiFengStr : MonoBehaviour
{
	public GameObject lockImg;
	public UILabel lockLab;
	/// <summary>
	/// The last instance to run Awake is the one stored here.
	/// </summary>
	public static skillPiFengStr _instance;

	public GameObject TipPanel;
	public UISprite uispriteIcon;

    private void Awake()
    {
        _instance = this;
    }

	public static skillPiFengStr Instance {
		get {
			return _instance;
		}
	}

	public void OnClickPanel()
	{
		if (this.lockLab != null && this.lockLab.text == "[00FF00]사용설정[-]" && GUIManager.SkillPanel != null)
		{
		    if (GUIManager.SkillPanel != null)
            {
                GUIManager.SkillPanel.OpenShowPad(true,4);
            }

			lockImg.SetActive(false);
			lockImg.GetComponent<UISprite>().spriteName = string.Empty;
			lockLab.text = string.Empty;
		}

		if( lockLab != null)
		{
			// Checked after the first branch, which empties lockLab, so a single click never runs
			// both branches.
			if(lockLab.text == "첫충전 보상" || lockLab.text =="CROWN 보상")
			{				
				TipPanel.SetActive(true);				
				
				if (uispriteIcon.atlas == null ) uispriteIcon.atlas = GUIManager.Instance.GetPreloadedAtlas("AllIcon_Atlas");
				uispriteIcon.spriteName = "sk_19";
			}
			
		}
	}

	public void OnClosePanel()
	{ 
		TipPanel.SetActive(false);
	}

	public void LockImgSystem(bool bol)
	{
		if (bol && this.lockImg != null && this.lockLab != null )
		{
			this.lockImg.SetActive(true);
			this.lockImg.GetComponent<UISprite>().enabled =false;
			this.lockLab.text = "[00FF00]사용설정[-]";
		}
	}
}
