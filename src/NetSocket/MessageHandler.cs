using System;
using System.Collections.Generic;
using NetSocket.Request;

namespace NetSocket
{
	/// <summary>
	/// Builds the message object for an incoming message (the class whose [MessagePortal] names
	/// its type), reads it and hands it to the handler registered for that type.
	/// </summary>
	public class MessageHandler
	{
		static Dictionary<uint, Type> portals;

		/// <summary>
		/// The game's handler of each message type (filled by MsgManager).
		/// </summary>
		public static Dictionary<uint, Action<Iclient_requst>> handlers = new Dictionary<uint, Action<Iclient_requst>>();

		/// <summary>
		/// ba holds one message: its first 16 bits are the type. Returns the read message, or null
		/// when no class carries that type.
		/// </summary>
		public static Iclient_requst Handler(BitsArray ba, uint cmd_id, ushort kind)
		{
			uint type = ba.read_uint(16);
			ba.set_byte_ary(ba.byte_ary);
			Type t;
			if (!Portals().TryGetValue(type, out t))
			{
				DebugTrace.Log("no message class for type " + type);
				return null;
			}
			Iclient_requst icr = (Iclient_requst)Activator.CreateInstance(t);
			icr.readbyte(ba);
			Action<Iclient_requst> handler;
			if (handlers.TryGetValue(type, out handler))
				handler(icr);
			return icr;
		}

		/// <summary>
		/// Typed data: data holds the message bytes as an array of byte values (see
		/// Connection), key its message type.
		/// </summary>
		public static Iclient_requst Handler(Cross.Variant data, uint key, ushort kind)
		{
			List<Cross.Variant> arr = data._arr;
			byte[] bytes = new byte[arr.Count];
			for (int i = 0; i < bytes.Length; i++)
				bytes[i] = (byte)arr[i]._int;
			BitsArray ba = new BitsArray();
			ba.set_byte_ary(bytes);
			return Handler(ba, key, kind);
		}

		static Dictionary<uint, Type> Portals()
		{
			lock (handlers)
			{
				if (portals == null)
				{
					Dictionary<uint, Type> found = new Dictionary<uint, Type>();
					foreach (Type t in typeof(MessageHandler).Assembly.GetTypes())
					{
						object[] attrs = t.GetCustomAttributes(typeof(MessagePortalAttribute), false);
						if (attrs.Length > 0)
							found[((MessagePortalAttribute)attrs[0]).type] = t;
					}
					portals = found;
				}
				return portals;
			}
		}
	}
}
