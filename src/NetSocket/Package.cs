using System;
using System.Collections.Generic;

namespace NetSocket
{
	/// <summary>
	/// The framing on the wire, the same in both directions:
	///
	///   [uint32 little-endian N][byte kind][N-1 bytes body]
	///
	/// N counts the kind byte and the body. kind is an EnetCmdType:
	///   ENET_TYPE_RPCDATA (1)   body = [byte cmd id][message bytes]. The message bytes are a
	///                           BitsArray written by the message's writebyte: its first 16 bits are
	///                           the message type (Protocol_base.msg_type_), the fields follow in the
	///                           order its readbyte reads them. The cmd id is 0 for every message; the
	///                           client hands the rest to MessageHandler.Handler, which picks the class
	///                           by its [MessagePortal(type)].
	///   ENET_TYPE_TDATA (2),
	///   ENET_TYPE_FULLTDATA (3) body = [message bytes] as above; the Connection hands them on as a
	///                           Dictionary<uint, Variant> {message type: array of the byte values},
	///                           which MessageHandler.Handler(Variant, key, kind) reads back.
	///   ENET_TYPE_PING (4)      client to server: [int64 LE client ms]; server to client:
	///                           [int64 LE client ms echoed][int64 LE server ms]. Connection.HeartBeat
	///                           sends it; the answer gives serverPing and the server clock.
	/// A Package cuts a received byte stream into frames (Push, then Pop until null).
	/// </summary>
	public class Package
	{
		public const int HEAD_SIZE = 5;
		const int MAX_FRAME = 16 * 1024 * 1024;

		List<byte> buff = new List<byte>();

		/// <summary>
		/// One frame of the given kind around body.
		/// </summary>
		public static byte[] Pack(EnetCmdType kind, byte[] body)
		{
			byte[] frame = new byte[HEAD_SIZE + body.Length];
			uint n = (uint)(body.Length + 1);
			frame[0] = (byte)n;
			frame[1] = (byte)(n >> 8);
			frame[2] = (byte)(n >> 16);
			frame[3] = (byte)(n >> 24);
			frame[4] = (byte)kind;
			Buffer.BlockCopy(body, 0, frame, HEAD_SIZE, body.Length);
			return frame;
		}

		/// <summary>
		/// Appends received bytes.
		/// </summary>
		public void Push(byte[] data, int count)
		{
			for (int i = 0; i < count; i++)
				buff.Add(data[i]);
		}

		/// <summary>
		/// The next whole frame as a DoWorkObject (mess_type = kind, obj = body), or null while it
		/// is still incomplete. A length out of range throws, as the stream can't be cut any more.
		/// </summary>
		public DoWorkObject Pop()
		{
			if (buff.Count < HEAD_SIZE)
				return null;
			int n = buff[0] | (buff[1] << 8) | (buff[2] << 16) | (buff[3] << 24);
			if (n < 1 || n > MAX_FRAME)
				throw new Exception("bad frame length " + n);
			if (buff.Count < 4 + n)
				return null;
			DoWorkObject work = new DoWorkObject();
			work.mess_type = buff[4];
			work.obj = new byte[n - 1];
			buff.CopyTo(HEAD_SIZE, work.obj, 0, n - 1);
			buff.RemoveRange(0, 4 + n);
			return work;
		}
	}
}
