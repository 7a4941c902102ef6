using NetSocket.Request;

/// <summary>General player requests: the PK mode (the server's answer sets RoleInfo.SetPKState).</summary>
public class GeneralData
{
	public void SendPKState(uint pkState, uint tp)
	{
		c2s_set_pk req = new c2s_set_pk();
		req.pk_state = pkState;
		req.tp = tp;
		NetworkManager.ClientHandle.Send(req);
	}
}
