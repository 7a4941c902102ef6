/// <summary>The kinds of local push messages.</summary>
public enum PushMesEnum
{
	CDTime = 1
}
