using NetSocket.Request;

/// <summary>The daily missions (the welfare screen's red dot).</summary>
public class DmissionData
{
	public void GetDmis()
	{
		c2s_get_dmis req = new c2s_get_dmis();
		NetworkManager.ClientHandle.Send(req);
	}
}
