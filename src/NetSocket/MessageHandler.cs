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
				DebugLog("no message class for type " + type);
				return null;
			}
			Iclient_requst icr = (Iclient_requst)Activator.CreateInstance(t);
			icr.readbyte(ba);
			Action<Iclient_requst> handler;
			if (handlers.TryGetValue(type, out handler))
				handler(icr);
			return icr;
		}

		static Dictionary<uint, Type> Portals()
		{
			if (portals == null)
			{
				portals = new Dictionary<uint, Type>();
				foreach (Type t in typeof(MessageHandler).Assembly.GetTypes())
				{
					object[] attrs = t.GetCustomAttributes(typeof(MessagePortalAttribute), false);
					if (attrs.Length > 0)
						portals[((MessagePortalAttribute)attrs[0]).type] = t;
				}
			}
			return portals;
		}

		static void DebugLog(string msg)
		{
			Console.Error.WriteLine("[MessageHandler] " + msg);
		}
	}
}
