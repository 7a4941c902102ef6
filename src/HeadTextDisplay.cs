using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The floating texts and the HP bar over one unit (pooled by HeadTextEffectManager, keyed by the
/// unit's GUID). target is the transform the texts start from, set when the unit registers.
/// </summary>
public class HeadTextDisplay : MonoBehaviour
{
	/// <summary>The texts floating up from the target: each stays for its stay time.</summary>
	public class FloatingTexts : MonoBehaviour
	{
		public class Entry
		{
			public HeadWordsUsage usage;
			public string text;
			public float showTime;
			public float endTime;
			public Vector3 startPos;
			public int curveflag;
			public UILabel label;
		}

		public List<Entry> entries = new List<Entry>();

		/// <summary>
		/// Adds a text of the given kind, shown after delay seconds for stay seconds from the
		/// target's position pos. The axes and cameras only place it on the screen.
		/// </summary>
		public void Add(HeadWordsUsage usage, string text, float delay, float stay, Vector3 right, Vector3 up, Vector3 forward,
			Camera targetCamera, Camera hudCamera, Vector3 pos, int curveflag)
		{
			Entry e = new Entry();
			e.usage = usage;
			e.text = text;
			e.showTime = Time.time + delay;
			e.endTime = e.showTime + stay;
			e.startPos = pos;
			e.curveflag = curveflag;
			// Each text is a label of its own below the texts' object while it stays.
			GameObject go = new GameObject("text");
			go.transform.SetParent(transform);
			e.label = go.AddComponent<UILabel>();
			e.label.text = text;
			entries.Add(e);
		}

		void Update()
		{
			for (int i = entries.Count - 1; i >= 0; i--)
			{
				if (entries[i].endTime < Time.time)
				{
					Destroy(entries[i].label.gameObject);
					entries.RemoveAt(i);
				}
			}
		}
	}

	[System.NonSerialized] public Transform target;
	public FloatingTexts hudText;
	/// <summary>The HP bar: its value is hp / maxHp.</summary>
	public UISlider hpSlider;
	public GameObject hpSprite;
	public int hp;
	public int maxHp;
	private bool hpEnable;

	/// <summary>Whether the HP bar is shown.</summary>
	public bool HpEnable
	{
		get { return hpEnable; }
		set
		{
			hpEnable = value;
			ShowHideSprite(value);
		}
	}

	/// <summary>Shows or hides the HP bar's sprite.</summary>
	public void ShowHideSprite(bool show)
	{
		if (hpSprite != null)
		{
			hpSprite.SetActive(show);
		}
		if (hpSlider != null)
		{
			hpSlider.gameObject.SetActive(show);
		}
	}

	/// <summary>Sets the HP bar to hp of maxhp (clamped to 0..1; a max of 0 or less shows empty).</summary>
	public void UpdateHp(int hp, int maxhp)
	{
		this.hp = hp;
		this.maxHp = maxhp;
		if (hpSlider != null)
		{
			hpSlider.value = maxhp > 0 ? Mathf.Clamp01((float)hp / maxhp) : 0f;
		}
	}
}
