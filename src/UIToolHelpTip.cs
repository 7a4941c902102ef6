/*
 * Help tooltip that shows a scrollable text with an optional title and is closed through
 * UIToolTipManager.
 */
using UnityEngine;

public class UIToolHelpTip : MonoBehaviour {
	public UILabel texts;

    public UIScrollView _scrollview;
    public UILabel titleName;

	public void show(string str,bool isshow, string title = "")
	{		
		if(isshow)
		{
			texts.text = str;
			gameObject.SetActive (true);
            texts.ResizeCollider();

            // An empty title keeps whatever title the label already had.
            if (title != string.Empty)
                titleName.text = title;

		}
		else
		{
            // Hiding resets the scroll view to drag amount 0,0 and clears the text before the
            // object is deactivated.
            _scrollview.SetDragAmount(0, 0, false);
			texts.text = string.Empty;
            gameObject.SetActive (false);
            
		}

	}
	
	public void OnCloseTip()
	{
        UIToolTipManager.Instance.SetToolTipsHide();		

		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
}
