/*
 * Opens a tip panel with a fixed icon, but only when the preview image is active and the income
 * label has one specific text; OnCloseTipPanel hides it again.
 */
using UnityEngine;
public class SkLabelView : MonoBehaviour

{
    public GameObject preImg;

    public UILabel labInCome;

    public GameObject tipPanel;

    public UISprite uispriteIcon;

    public void OnClickTip()
    {
        if (preImg != null && preImg.activeSelf)
        {
            if(labInCome != null )
            { 
                if(labInCome.text == "首充赠送")
                {
                    tipPanel.SetActive(true); 
					
					// The icon atlas is taken from the preloaded AllIcon_Atlas the first time the
					// panel opens.
					if (uispriteIcon.atlas == null) uispriteIcon.atlas = GUIManager.Instance.GetPreloadedAtlas("AllIcon_Atlas");
					uispriteIcon.spriteName = "sk_801";
                }
                
            }            
        }
    }

    public void OnCloseTipPanel()
    {
        tipPanel.SetActive(false);
    }
}
