using System.Collections.Generic;
using Cross;
using NetSocket.Request;

namespace NetSocket
{
	// Callbacks of a Connection (set by ClientHandler) and of a ClientHandler (set by its user).
	public delegate void ConnectionDelegate();
	public delegate void OnTypeDataDelegate(Dictionary<uint, Variant> data);
	public delegate void OnFullTypeDataDelegate(Dictionary<uint, Variant> data);
	public delegate void OnRpcDataDelegate(byte[] data);
	public delegate void OnDataWriteDelegate(byte[] data);
	public delegate void OnErrorDelegate(string err);
	public delegate void DisConnectionDelegate();

	public delegate void OnClientConnected();
	public delegate void OnClientDataWrite(byte[] data);
	public delegate void OnClientRevcRpcData(BitsArray data, uint cmd_id, Iclient_requst icr);
	public delegate void OnClientRevcTypeData(Dictionary<uint, Variant> data, Iclient_requst icr);
	public delegate void OnClientRevcFullTypeData(Dictionary<uint, Variant> data, Iclient_requst icr);

	/// <summary>
	/// Called when a config download finishes (LoadConfigManager).
	/// </summary>
	public delegate void OnConfigLoadComplate(byte[] data);
}
