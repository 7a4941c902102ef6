using UnityEngine;

/// <summary>
/// A head label set up in the scene (boss graves): a name label and a content label that follow
/// an owner on the map. The slot is free while mOwner is null.
/// </summary>
[System.Serializable]
public class HeadTexInfo
{
	public GameObject mSubObj;
	public UILabel mLabelName;
	public UILabel mLabelWuxun;
	public string mName;
	public Transform mOwner;
	public Transform mOwnerNameTrans;

	public Transform mSubObjTransform
	{
		get { return mSubObj == null ? null : mSubObj.transform; }
	}

	public void Show(bool flag)
	{
		if (mSubObj != null)
		{
			mSubObj.SetActive(flag);
		}
	}
}
