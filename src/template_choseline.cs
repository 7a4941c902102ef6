/*
 * One row of the line chooser. UpdateState shows its one-based number and a load sprite chosen
 * from busy. Switching the row on stores its index in whichever of the map or system panels is
 * open.
 */
using UnityEngine;

public class template_choseline : MonoBehaviour {

    public UISprite point;
    public UISprite word;
    public UILabel lineword;

    public int index;
    public uint busy;

    public void OnClickLine()
    {
        if (UIToggle.current.value)
        {
            if (GUIManager.MapPanel.IsShow())
            {
                GUIManager.MapPanel.choseIndex = (uint)index;
            }

            if (GUIManager.SystemPanel.IsShow())
            {
                GUIManager.SystemPanel.choseIndex = index;
            }
        }
        
    }

    public  void UpdateState()
    {
        lineword.text = "노선선택："+(index+1)+"선";
        // Busy above 80 gets the first sprite, 51 to 80 the second, and 80 itself falls in the
        // middle band.
        if(busy>80)
        {
            point.spriteName = "火爆";
            word.spriteName = "火爆";
        }
        else if(busy>50 && busy<=80)
        {
            point.spriteName = "拥挤";
            word.spriteName = "拥挤";
        }
        else
        {
            point.spriteName = "流畅";
            word.spriteName = "流畅";
        }

    }
}
