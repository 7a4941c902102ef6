using NetSocket.Request;

/// <summary>The online-time rewards (the welfare screen's red dot).</summary>
public class OlAwardData
{
	public void GetChaOLTm()
	{
		c2s_get_ol_tm req = new c2s_get_ol_tm();
		NetworkManager.ClientHandle.Send(req);
	}

	public void GetUndoExp()
	{
		c2s_get_undo_exp req = new c2s_get_undo_exp();
		NetworkManager.ClientHandle.Send(req);
	}
}
