using Cross;
using UnityEngine;

/// <summary>
/// One ring of the marriage page (GetMarry.Rings): its icon and name from the ring's template id.
/// </summary>
public class MarryRingitem : MonoBehaviour
{
	public GuiBagItem ringItem;
	public UILabel ringName;

	/// <summary>ring: a ring entry with its template id (tpid).</summary>
	public void SetRing(Variant ring)
	{
		uint tpid = ring["tpid"]._uint;
		ringItem.SetValue((int)tpid);
		ringName.text = SystemManager.database.GetLanguagePark("itemname", tpid.ToString());
		gameObject.SetActive(true);
	}
}
