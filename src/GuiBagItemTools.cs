using UnityEngine;

/// <summary>
/// Makes item slots: clones of one hidden slot template, laid out under a parent.
/// </summary>
public class GuiBagItemTools
{
	private static GuiBagItemTools _instance;

	public static GuiBagItemTools instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GuiBagItemTools();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The slot template (hidden, kept across scenes).
	/// </summary>
	public GuiBagItem guiBagItem;

	private GuiBagItemTools()
	{
		GameObject go = new GameObject("GuiBagItem");
		Object.DontDestroyOnLoad(go);
		go.SetActive(false);
		guiBagItem = go.AddComponent<GuiBagItem>();
	}

	/// <summary>
	/// One row of slots, width apart along x.
	/// </summary>
	public GuiBagItem[] CreateGuiBagItems(Transform parent, int column, float width)
	{
		return CreateGuiBagItems(parent, column, width, 1, 0f);
	}

	/// <summary>
	/// column slots a row, width apart along x; the rows height apart downwards, as many as
	/// needed for column * rows slots.
	/// </summary>
	public GuiBagItem[] CreateGuiBagItems(Transform parent, int column, float width, int rows, float height)
	{
		GuiBagItem[] items = new GuiBagItem[column * rows];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = CreateItem(parent, new Vector3(width * (i % column), -height * (i / column), 0f));
		}
		return items;
	}

	/// <summary>
	/// count slots in a line from a starting point: vertical lines go down from the parent,
	/// horizontal ones right from it, or centred on it.
	/// </summary>
	public GuiBagItem[] CreateGuiBagItems(Transform parent, int count, float spacing, BagItemDiret diret, BagItemStartingPoint start)
	{
		GuiBagItem[] items = new GuiBagItem[count];
		for (int i = 0; i < count; i++)
		{
			float offset = spacing * i;
			if (start == BagItemStartingPoint.center)
			{
				offset -= spacing * (count - 1) / 2f;
			}
			Vector3 pos = diret == BagItemDiret.vertical ? new Vector3(0f, -offset, 0f) : new Vector3(offset, 0f, 0f);
			items[i] = CreateItem(parent, pos);
		}
		return items;
	}

	private GuiBagItem CreateItem(Transform parent, Vector3 pos)
	{
		GameObject go = NGUITools.AddChild(parent.gameObject, guiBagItem.gameObject);
		go.transform.localPosition = pos;
		go.SetActive(true);
		GuiBagItem item = go.GetComponent<GuiBagItem>();
		item.Maincreat();
		return item;
	}
}
