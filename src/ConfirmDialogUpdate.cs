using System;
using UnityEngine;

/// <summary>
/// The update scene's one-button dialog (network error, failed update): a title, a text and a
/// button whose action runs once the dialog closes.
/// </summary>
public class ConfirmDialogUpdate : MonoBehaviour
{
    public static ConfirmDialogUpdate Instance;

    public UILabel titleLabel;
    public UILabel contentLabel;
    public UILabel confirmLabel;
    public GameObject confirmButton;

    Action confirmAction;

    void Awake()
    {
        Instance = this;
        UIEventListener.Get(confirmButton).onClick = OnClickConfirm;
        gameObject.SetActive(false);
    }

    public void ShowConfirm(string title, string content, string confirmText, Action confirmAction)
    {
        this.confirmAction = confirmAction;
        titleLabel.text = title;
        contentLabel.text = content;
        confirmLabel.text = confirmText;
        gameObject.SetActive(true);
    }

    void OnClickConfirm(GameObject go)
    {
        gameObject.SetActive(false);
        if (confirmAction != null)
        {
            confirmAction();
        }
    }
}
