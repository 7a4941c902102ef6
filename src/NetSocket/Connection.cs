using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace NetSocket
{
	/// <summary>
	/// One TCP connection to the game server, framed as Package describes. Connecting and reading
	/// run on a background thread; what they produce is queued and handed to the callbacks by
	/// Update, which the game's frame loop calls, so every callback runs on the main thread.
	/// </summary>
	public class Connection
	{
		public ConnectionDelegate OnConnect;
		public OnTypeDataDelegate OnTypeDataReceive;
		public OnFullTypeDataDelegate OnFullTypeDataReceive;
		public OnRpcDataDelegate OnRpcDataReceive;
		public OnDataWriteDelegate OnDataWrite;
		public OnErrorDelegate OnError;
		public DisConnectionDelegate OnDisconnect;

		/// <summary>
		/// 1 while the connection was opened as a reconnect (Connect type 1) and the login has not
		/// told the server yet; ClientHandler sends it with the login and clears it.
		/// </summary>
		public int recon = 0;

		/// <summary>
		/// Round trip of the last heartbeat in ms, -1 before the first answer.
		/// </summary>
		public int serverPing = -1;

		/// <summary>
		/// Server clock minus local clock, in ms (set from each heartbeat answer).
		/// </summary>
		public static long server_tm_diff_s = 0;

		/// <summary>
		/// The local clock the offset is taken against: Unix time in ms.
		/// </summary>
		public static long local_tm
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
		}

		/// <summary>
		/// The server's clock, Unix time in ms.
		/// </summary>
		public static long cur_server_tm
		{
			get { return local_tm + server_tm_diff_s; }
		}

		public static long cur_server_ms_tm
		{
			get { return local_tm + server_tm_diff_s; }
		}

		static List<Connection> live = new List<Connection>();

		TcpClient client;
		NetworkStream stream;
		Queue<KeyValuePair<int, Action>> received = new Queue<KeyValuePair<int, Action>>();
		int session = 0;

		/// <summary>
		/// Opens the connection; type 0 is a first connect, 1 a reconnect (kept in recon). Any
		/// earlier socket of this Connection is closed first. The result comes later through
		/// OnConnect or OnError. ip may be the server's web address "host:webport" (the game takes
		/// both its do.php address and its socket host from one server_ip); the socket goes to
		/// host at port.
		/// </summary>
		public void Connect(string ip, int port, int type)
		{
			Close();
			recon = type;
			lock (live)
			{
				if (!live.Contains(this))
					live.Add(this);
			}
			int id = ++session;
			TcpClient tcp = new TcpClient();
			tcp.NoDelay = true;
			client = tcp;
			Thread reader = new Thread(() => Run(tcp, ip, port, id));
			reader.IsBackground = true;
			reader.Start();
		}

		void Run(TcpClient tcp, string ip, int port, int id)
		{
			NetworkStream s;
			try
			{
				int colon = ip.IndexOf(':');
				tcp.Connect(colon > 0 && colon == ip.LastIndexOf(':') ? ip.Substring(0, colon) : ip, port);
				s = tcp.GetStream();
			}
			catch (Exception ex)
			{
				Post(id, () => { if (OnError != null) OnError("connect " + ip + ":" + port + " failed: " + ex.Message); });
				return;
			}
			Post(id, () =>
			{
				stream = s;
				if (OnConnect != null) OnConnect();
			});
			Package package = new Package();
			byte[] buf = new byte[8192];
			try
			{
				while (true)
				{
					int n = s.Read(buf, 0, buf.Length);
					if (n <= 0)
						break;
					package.Push(buf, n);
					DoWorkObject work;
					while ((work = package.Pop()) != null)
					{
						DoWorkObject w = work;
						Post(id, () => Dispatch(w));
					}
				}
			}
			catch (Exception ex)
			{
				Post(id, () => { if (OnError != null) OnError("read failed: " + ex.Message); });
			}
			Post(id, () =>
			{
				Close();
				if (OnDisconnect != null) OnDisconnect();
			});
		}

		void Post(int id, Action act)
		{
			lock (received)
			{
				received.Enqueue(new KeyValuePair<int, Action>(id, act));
			}
		}

		void Dispatch(DoWorkObject work)
		{
			switch ((EnetCmdType)work.mess_type)
			{
				case EnetCmdType.ENET_TYPE_RPCDATA:
					if (OnRpcDataReceive != null) OnRpcDataReceive(work.obj);
					break;
				case EnetCmdType.ENET_TYPE_TDATA:
					if (OnTypeDataReceive != null) OnTypeDataReceive(TypeData(work.obj));
					break;
				case EnetCmdType.ENET_TYPE_FULLTDATA:
					if (OnFullTypeDataReceive != null) OnFullTypeDataReceive(TypeData(work.obj));
					break;
				case EnetCmdType.ENET_TYPE_PING:
					long now = local_tm;
					long sent = BitConverter.ToInt64(work.obj, 0);
					long server = BitConverter.ToInt64(work.obj, 8);
					serverPing = (int)(now - sent);
					server_tm_diff_s = server + serverPing / 2 - now;
					break;
			}
		}

		/// <summary>
		/// Typed data: one entry keyed by the message type, its value the message bytes as an
		/// array of byte values (MessageHandler.Handler reads it back).
		/// </summary>
		static Dictionary<uint, Cross.Variant> TypeData(byte[] body)
		{
			Cross.Variant bytes = new Cross.Variant();
			bytes.setToArr();
			for (int i = 0; i < body.Length; i++)
				bytes.pushBack((int)body[i]);
			Dictionary<uint, Cross.Variant> dict = new Dictionary<uint, Cross.Variant>();
			dict[(uint)(body[0] | (body[1] << 8))] = bytes;
			return dict;
		}

		/// <summary>
		/// Runs the queued connects, frames, errors and disconnects of every connection; the
		/// game's update calls it once a frame.
		/// </summary>
		public static void Update()
		{
			Connection[] all;
			lock (live)
				all = live.ToArray();
			for (int i = 0; i < all.Length; i++)
			{
				while (true)
				{
					KeyValuePair<int, Action> item;
					lock (all[i].received)
					{
						if (all[i].received.Count == 0)
							break;
						item = all[i].received.Dequeue();
					}
					// What an earlier socket of this Connection left behind is dropped.
					if (item.Key == all[i].session)
						item.Value();
				}
			}
		}

		/// <summary>
		/// Sends one message (the bytes of its writebyte) as an RPC frame with cmd id 0.
		/// </summary>
		public void Write(byte[] data)
		{
			if (stream == null)
				throw new InvalidOperationException("not connected");
			byte[] body = new byte[data.Length + 1];
			Buffer.BlockCopy(data, 0, body, 1, data.Length);
			byte[] frame = Package.Pack(EnetCmdType.ENET_TYPE_RPCDATA, body);
			stream.Write(frame, 0, frame.Length);
			if (OnDataWrite != null) OnDataWrite(data);
		}

		/// <summary>
		/// Sends a heartbeat; its answer updates serverPing and the server clock.
		/// </summary>
		public void HeartBeat()
		{
			if (stream == null)
				return;
			byte[] frame = Package.Pack(EnetCmdType.ENET_TYPE_PING, BitConverter.GetBytes(local_tm));
			try
			{
				stream.Write(frame, 0, frame.Length);
			}
			catch (Exception ex)
			{
				if (OnError != null) OnError("heartbeat failed: " + ex.Message);
			}
		}

		/// <summary>
		/// Closes the socket; nothing more of it reaches the callbacks.
		/// </summary>
		public void Disconnect()
		{
			Close();
			lock (live)
				live.Remove(this);
		}

		void Close()
		{
			session++;
			if (client != null)
				client.Close();
			client = null;
			stream = null;
		}
	}
}
