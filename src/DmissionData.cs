/// <summary>The daily missions (the welfare screen's red dot).</summary>
public class DmissionData
{
	public void GetDmis()
	{
	}
}
