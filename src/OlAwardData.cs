/// <summary>The online-time rewards (the welfare screen's red dot).</summary>
public class OlAwardData
{
	public void GetChaOLTm()
	{
	}

	public void GetUndoExp()
	{
	}
}
