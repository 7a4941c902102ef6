using UnityEngine;

/// <summary>
/// A popup list of a Lua screen and the dynamic font it is drawn with: LuaPanelManager loads the
/// font by name and sets it on the list when the list has none.
/// </summary>
public class PopListFont : MonoBehaviour
{
	public UIPopupList poplist;
	public string dynamicfontName;
}
