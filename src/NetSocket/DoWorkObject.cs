/*
 * Groups two byte buffers, a client request reference and a message type number.
 */
namespace NetSocket
{
    public class DoWorkObject
    {
        public byte[] obj;
        public byte[] structbuff;
        public NetSocket.Request.Iclient_requst icr;
        public ushort mess_type;
    }  
}
