namespace NetSocket.Request
{
	/// <summary>
	/// A protocol message: writebyte gives its bytes, readbyte fills it from them.
	/// </summary>
	public interface Iclient_requst
	{
		byte[] writebyte();
		Iclient_requst readbyte(BitsArray buff);
	}
}
