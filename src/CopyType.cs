/// <summary>The kinds of copy (instance) guide panels: CopyGuidePanel.copyType is 1 for a point
/// (boss) copy, as PointGuide sets it and CopyEndPanel reads it, 3 for a practice copy, and this for
/// a battle copy.</summary>
public enum CopyType
{
	CopyType_Battle = 2
}
