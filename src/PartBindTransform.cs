using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bind points of a character model: every bone under the model's root by name, where
/// equipment, weapons and effects are hung.
/// </summary>
public class PartBindTransform
{
	private Dictionary<string, Transform> bindParents = new Dictionary<string, Transform>();

	/// <summary>Indexes the bones under root (the first bone of a name wins).</summary>
	public void StartBindTransform(Transform root)
	{
		bindParents.Clear();
		if (root == null)
		{
			return;
		}
		Transform[] all = root.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < all.Length; i++)
		{
			if (!bindParents.ContainsKey(all[i].name))
			{
				bindParents.Add(all[i].name, all[i]);
			}
		}
	}

	/// <summary>The bone named name, or null.</summary>
	public Transform GetBindParent(string name)
	{
		Transform t;
		if (name != null && bindParents.TryGetValue(name, out t) && t != null)
		{
			return t;
		}
		return null;
	}

	/// <summary>The object of the bone named partName, or null.</summary>
	public GameObject GetPartObject(string partName)
	{
		Transform t = GetBindParent(partName);
		return t == null ? null : t.gameObject;
	}

	/// <summary>
	/// Removes what hangs on the bind point: the model loaded from bundlename (its instance is
	/// named after it, with or without "(Clone)"), or everything when bundlename is null.
	/// </summary>
	public void DestroyPartObject(string bindpoint, string bundlename)
	{
		Transform t = GetBindParent(bindpoint);
		if (t == null)
		{
			return;
		}
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			Transform child = t.GetChild(i);
			if (bundlename == null || child.name == bundlename || child.name == bundlename + "(Clone)")
			{
				Object.Destroy(child.gameObject);
			}
		}
	}

	/// <summary>Shows or hides the bone named partName with what hangs on it.</summary>
	public void Show(string partName, bool flag)
	{
		GameObject go = GetPartObject(partName);
		if (go != null)
		{
			go.SetActive(flag);
		}
	}

	/// <summary>Shows or hides what hangs on the bone named partName, keeping the bone.</summary>
	public void ShowChild(string partName, bool flag)
	{
		Transform t = GetBindParent(partName);
		if (t == null)
		{
			return;
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!bindParents.ContainsKey(child.name) || bindParents[child.name] != child)
			{
				child.gameObject.SetActive(flag);
			}
		}
	}

	/// <summary>Shows or hides everything hung on any bone.</summary>
	public void ShowAll(bool flag)
	{
		foreach (KeyValuePair<string, Transform> kv in bindParents)
		{
			if (kv.Value != null)
			{
				ShowChild(kv.Key, flag);
			}
		}
	}
}
