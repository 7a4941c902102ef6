/*
 * One mail row: when its toggle turns on, it asks the mail panel to select this mail and hides its
 * mask; otherwise it shows the mask.
 */
using UnityEngine;
using Cross;

public class template_mail : MonoBehaviour
{
	public UILabel dayText;
	public UISprite icon;
	public UISprite typeicon;
	public UILabel typetext;
	public UISprite mask;
	public uint id;
	public uint glbmail;

	public void OnClickMail()
	{
		if (UIToggle.current.value)
		{
			GUIManager.MailPanel.SelectMail(id, glbmail);
			NGUITools.SetActive(mask.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(mask.gameObject, true);
		}
	}
}
