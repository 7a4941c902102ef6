/// <summary>The kinds of copy (instance) guide panels.</summary>
public enum CopyType
{
	CopyType_Battle = 1
}
