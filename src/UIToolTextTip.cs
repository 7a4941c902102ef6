using UnityEngine;

/// <summary>
/// A titled text box; with isbaglink its text holds [url=...] links the player can follow.
/// </summary>
public class UIToolTextTip : MonoBehaviour
{
	public UILabel labTitle;
	public UILabel labText;
	public GameObject textBtn;

	private bool isBagLink;

	void Awake()
	{
		UIEventListener.Get(textBtn).onClick = delegate(GameObject go) { OnClickText(); };
	}

	public void show(string title, string txt, bool isShow, bool isbaglink)
	{
		if (!isShow)
		{
			gameObject.SetActive(false);
			return;
		}
		labTitle.text = title;
		labText.text = txt;
		isBagLink = isbaglink;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Click on the text: follows its first [url=...] link.
	/// </summary>
	public void OnClickText()
	{
		int index = labText.text.IndexOf("[url=");
		if (!isBagLink || index < 0)
		{
			return;
		}
		index += 5;
		int endIndex = labText.text.IndexOf("]", index);
		if (endIndex > index)
		{
			UrlTrigger.Linkfun(labText.text.Substring(index, endIndex - index));
			gameObject.SetActive(false);
		}
	}
}
