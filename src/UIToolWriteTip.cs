/*
 * Text-entry popup. Show sets the title, the button text and the starting text, and registers a
 * save callback. OnClick hides the popup and passes any non-empty input to that callback.
 */
using UnityEngine;
using Cross;

public class UIToolWriteTip : MonoBehaviour {

    public UILabel Title;
    public UILabel TitleBtn;
    public UIInput input;
    
    private event System.Action<string> ActionOnSave;

    public void Show(string title, string titleBtn, string msg, System.Action<string> act)
    {
        _setTitle(title);
        _setTitleBtn(titleBtn);
        _setMsg(msg);
        // A null act keeps the callback already registered. A non-null one replaces it, so only
        // one handler is ever called.
        if (act != null)
        {
            ActionOnSave = null;
            ActionOnSave += act;
        }
        gameObject.SetActive(true);
    }

    private void _setTitle(string txt)
    {
        if (Title != null)
        {
            Title.text = txt;
        }
    }
    private void _setMsg(string msg)
    {
        if (input != null)
        {
            input.value = msg;
        }

    }

    private void _setTitleBtn(string txt)
    {
        if (TitleBtn != null)
        {
            TitleBtn.text = txt;
        }
    }

    public void OnClick() {
        gameObject.SetActive(false);
        UIToolTipManager.Instance.SetToolTipsHide();
        string chat = input.value;
        // Empty input closes the popup without calling the callback.
        if (string.IsNullOrEmpty(chat) == false)
        {
            if (ActionOnSave != null)
            {
                ActionOnSave(chat);
            }
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    public void close()
    {
        // Dropping the callback here stops a later Show with a null act from firing an old one.
        ActionOnSave = null;
        gameObject.SetActive(false);
        UIToolTipManager.Instance.SetToolTipsHide();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }
}
