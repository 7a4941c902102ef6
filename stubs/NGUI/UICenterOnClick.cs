// Stands in for NGUI's UICenterOnClick: a click on the item centres it through the
// UICenterOnChild above it.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	public void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}
