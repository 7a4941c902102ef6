/*
 * Button handlers for the party UI: one creates a party and offers to open the party menu, the
 * other opens the party-search tip.
 */
using UnityEngine;

public class TeamShow : MonoBehaviour
{
    public void CreatTeam()
    {
        UIToolTipManager.Instance.ShowDialogTip(
            "파티를 생성하였습니다.\n" +
            		    "\u000B파티메뉴로 이동하여 \u000B\n" +
              "파티정보를 확인 하시겠습니까?", _yes, null, true, "확인", "취소");
        // creatTeam runs as soon as the dialog is requested, not from the confirm callback; only
        // opening the menu waits for confirmation.
        GUIManager.Teampanel.creatTeam();
    }
    private void _yes()
    {
        GUIManager.Teampanel.ShowPad(true, 1);
    }
    public void FindTeam()
    {
        UIToolTipManager.Instance.ShowTeamPanelTip();        
    }    
}
