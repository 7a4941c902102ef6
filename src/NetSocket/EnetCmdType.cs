namespace NetSocket
{
	/// <summary>
	/// Kind byte of a frame on the wire (see Package for the whole layout).
	/// </summary>
	public enum EnetCmdType : ushort
	{
		/// <summary>[cmd id byte][bit-packed message, its first 16 bits the message type]</summary>
		ENET_TYPE_RPCDATA = 1,
		/// <summary>typed data: the same body, delivered as a dictionary keyed by message type</summary>
		ENET_TYPE_TDATA = 2,
		/// <summary>full typed data: as ENET_TYPE_TDATA, for a full snapshot</summary>
		ENET_TYPE_FULLTDATA = 3,
		/// <summary>heartbeat: client sends [8 bytes client ms], server answers [client ms][server ms]</summary>
		ENET_TYPE_PING = 4,
	}
}
