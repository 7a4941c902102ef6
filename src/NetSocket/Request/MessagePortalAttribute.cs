using System;

namespace NetSocket.Request
{
	/// <summary>
	/// The message type a message class is read for (MessageHandler looks classes up by it).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class MessagePortalAttribute : Attribute
	{
		public uint type;

		public MessagePortalAttribute(uint type)
		{
			this.type = type;
		}
	}
}
