/// <summary>General player requests: the PK mode (the server's answer sets RoleInfo.SetPKState).</summary>
public class GeneralData
{
	public void SendPKState(uint pkState, uint tp)
	{
	}
}
