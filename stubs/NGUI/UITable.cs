// Stands in for NGUI's UITable: lays its (active) children out top-down in `columns` columns
// (0 = one row), each cell as big as the widgets under it plus padding; it repositions at Start
// and whenever repositionNow is set or it is enabled, then turns itself off.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Sorting { None, Alphabetic }

	public int columns = 0;
	public Sorting sorting = Sorting.None;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;

	public bool repositionNow { set { if (value) enabled = true; } }

	void Start() { Reposition(); enabled = false; }
	void Update() { Reposition(); enabled = false; }

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort(delegate (Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });

		int cols = columns > 0 ? columns : list.Count;
		Bounds[] bounds = new Bounds[list.Count];
		float[] colWidth = new float[Mathf.Max(cols, 1)];
		for (int i = 0; i < list.Count; i++)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
		}

		float y = 0f;
		for (int row = 0; row * cols < list.Count; row++)
		{
			float x = 0f, rowHeight = 0f;
			for (int c = 0; c < cols && row * cols + c < list.Count; c++)
			{
				int i = row * cols + c;
				Bounds b = bounds[i];
				Transform t = list[i];
				t.localPosition = new Vector3(x + padding.x - b.min.x, y - padding.y - b.max.y, t.localPosition.z);
				x += colWidth[c] + padding.x * 2f;
				rowHeight = Mathf.Max(rowHeight, b.size.y);
			}
			y -= rowHeight + padding.y * 2f;
		}
	}
}
