// Stands in for NGUI's UIGrid: lays its (active) children out in cells, in rows or columns of
// maxPerLine, in the order the sorting field gives; it repositions at Start and whenever
// repositionNow is set or it is enabled, then turns itself off.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	public bool repositionNow { set { if (value) enabled = true; } }

	protected void Start() { Reposition(); enabled = false; }
	protected void Update() { Reposition(); enabled = false; }

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort(delegate (Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
		else if (sorting == Sorting.Horizontal) list.Sort(delegate (Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); });
		else if (sorting == Sorting.Vertical) list.Sort(delegate (Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); });

		int x = 0, y = 0;
		for (int i = 0; i < list.Count; i++)
		{
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
