// Stands in for the game socket server: speaks the game's framing (NetSocket.Package) and messages
// (NetSocket.Request, read and written by their own classes), logs in with the token the HTTP side
// handed out, keeps the players online, their characters, map and position in memory, and hands
// each request to its job area (the other files of this folder), which answers with the reply the
// client reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using NetSocket;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		StandInServer server;
		TcpListener listener;
		uint nextIid = 1;
		Dictionary<uint, Session> online = new Dictionary<uint, Session>();
		Dictionary<uint, Player> players = new Dictionary<uint, Player>();
		Dictionary<string, XmlDocument> confs = new Dictionary<string, XmlDocument>();
		const uint START_MAP = 1;

		public GameSide(StandInServer server)
		{
			this.server = server;
		}

		public int Start(string host, int port)
		{
			listener = new TcpListener(IPAddress.Parse(host), port);
			listener.Start();
			Thread t = new Thread(Accept);
			t.IsBackground = true;
			t.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			listener.Stop();
		}

		void Accept()
		{
			while (true)
			{
				TcpClient c;
				try
				{
					c = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Session s = new Session();
				s.side = this;
				s.tcp = c;
				Thread t = new Thread(s.Run);
				t.IsBackground = true;
				t.Start();
			}
		}

		/// <summary>
		/// The elements of data/server/<file>.xml that xpath selects (none when the file is missing).
		/// </summary>
		public List<XmlElement> Confs(string file, string xpath)
		{
			List<XmlElement> res = new List<XmlElement>();
			XmlDocument doc;
			lock (confs)
			{
				if (!confs.TryGetValue(file, out doc))
				{
					string f = Path.Combine(server.DataDir, file + ".xml");
					if (File.Exists(f))
					{
						doc = new XmlDocument();
						doc.Load(f);
					}
					confs[file] = doc;
				}
			}
			if (doc != null)
			{
				foreach (XmlNode n in doc.SelectNodes(xpath))
					res.Add((XmlElement)n);
			}
			return res;
		}

		public XmlElement Conf(string file, string xpath)
		{
			List<XmlElement> res = Confs(file, xpath);
			return res.Count > 0 ? res[0] : null;
		}

		/// <summary>
		/// An unsigned attribute of a config element, def when it or the element is missing.
		/// </summary>
		public static uint U(XmlElement e, string attr, uint def = 0)
		{
			return e != null && e.HasAttribute(attr) ? uint.Parse(e.GetAttribute(attr)) : def;
		}

		/// <summary>
		/// The state kept for a character while the server runs (made at its first entry, with the
		/// currencies of general.xml's newchar).
		/// </summary>
		Player PlayerOf(CharInfo ch)
		{
			lock (players)
			{
				Player p;
				if (!players.TryGetValue((uint)ch.cid, out p))
				{
					XmlElement init = Conf("general", "//newchar");
					p = new Player();
					p.gold = U(init, "gold");
					p.yb = U(init, "yb");
					p.bndyb = U(init, "bndyb");
					p.skexp = U(init, "skexp");
					p.qexp = U(init, "qexp");
					p.petPt = (int)U(init, "petpt");
					p.mails = NewMails();
					players[(uint)ch.cid] = p;
				}
				return p;
			}
		}

		Session Online(uint cid)
		{
			lock (this)
			{
				Session s;
				return online.TryGetValue(cid, out s) ? s : null;
			}
		}

		partial class Session
		{
			public GameSide side;
			public TcpClient tcp;
			NetworkStream stream;
			StandInServer.Account account;
			CharInfo ch;
			uint iid;
			uint mapid = START_MAP;
			uint x = 5000, y = 5000;
			Player me;
			/// <summary>Held while a request (or a timer's own turn) is answered.</summary>
			readonly object turn = new object();

			public void Run()
			{
				stream = tcp.GetStream();
				Package package = new Package();
				byte[] buf = new byte[8192];
				try
				{
					int n;
					while ((n = stream.Read(buf, 0, buf.Length)) > 0)
					{
						package.Push(buf, n);
						DoWorkObject work;
						while ((work = package.Pop()) != null)
							lock (turn)
								Handle(work);
					}
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine("[server] session ended: " + ex.Message);
				}
				tcp.Close();
				lock (side)
				{
					LeaveView();
					// A logout or change role takes the player out of its team, as a leave does (not after a newer session's entry).
					if (me != null && side.Online((uint)ch.cid) == this && side.teams.TryGetValue(me.tid, out TeamState team))
						LeaveTeam(team);
					if (ch != null && side.Online((uint)ch.cid) == this)
						side.online.Remove((uint)ch.cid);
					if (me != null)
						me.logoff = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				}
			}

			void Handle(DoWorkObject work)
			{
				if ((EnetCmdType)work.mess_type == EnetCmdType.ENET_TYPE_PING)
				{
					byte[] pong = new byte[16];
					Buffer.BlockCopy(work.obj, 0, pong, 0, 8);
					Buffer.BlockCopy(BitConverter.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()), 0, pong, 8, 8);
					Write(Package.Pack(EnetCmdType.ENET_TYPE_PING, pong));
					return;
				}
				if ((EnetCmdType)work.mess_type != EnetCmdType.ENET_TYPE_RPCDATA || work.obj.Length < 3)
					return;
				byte[] bits = new byte[work.obj.Length - 1];
				Buffer.BlockCopy(work.obj, 1, bits, 0, bits.Length);
				BitsArray ba = new BitsArray();
				ba.set_byte_ary(bits);
				Iclient_requst req = MessageHandler.Handler(ba, work.obj[0], (ushort)EnetCmdType.ENET_TYPE_RPCDATA);
				if (req != null)
					Answer(req);
			}

			void Send(Protocol_base msg)
			{
				byte[] bytes = msg.writebyte();
				byte[] body = new byte[bytes.Length + 1];
				Buffer.BlockCopy(bytes, 0, body, 1, bytes.Length);
				Write(Package.Pack(EnetCmdType.ENET_TYPE_RPCDATA, body));
			}

			/// <summary>
			/// Writes a frame; a connection that went away takes nothing (its own reader ends it), so
			/// a message to another player never ends the sender's session.
			/// </summary>
			void Write(byte[] frame)
			{
				try
				{
					lock (this)
						stream.Write(frame, 0, frame.Length);
				}
				catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
				{
				}
			}

			void Answer(Iclient_requst req)
			{
				if (req is c2s_ask_login)
				{
					c2s_ask_login login = (c2s_ask_login)req;
					StandInServer.Account a = side.server.ByToken(login.token);
					s2c_char_list list = new s2c_char_list();
					if (a == null || a.uid != login.uid)
					{
						list.res = -1;
						Send(list);
						return;
					}
					account = a;
					list.res = 1;
					list.chars = a.chars;
					Send(list);
					return;
				}
				if (account == null)
					return;
				if (req is c2s_creat_char)
				{
					// Its first level: general.xml's newlvl for the account, else 1.
					side.server.CreateChar(account, (c2s_creat_char)req).lvl = (ushort)U(side.Conf("general", "//newlvl[@account='" + account.name + "']"), "lvl", 1);
					SendCharList();
				}
				else if (req is c2s_delete_char)
				{
					uint cid = ((c2s_delete_char)req).cid;
					lock (side.server)
						account.chars.RemoveAll(c => (uint)c.cid == cid);
					SendCharList();
				}
				else if (req is c2s_select_char)
				{
					uint cid = ((c2s_select_char)req).cid;
					ch = account.chars.Find(c => (uint)c.cid == cid);
					if (ch == null)
						return;
					// The time it entered: the client's list puts the one entered last first.
					ch.last = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
					lock (side)
					{
						iid = side.nextIid++;
						side.online[(uint)ch.cid] = this;
					}
					me = side.PlayerOf(ch);
					// A team kept from the character's last session, whose end is not seen yet, is left: it enters with none.
					lock (side)
						if (side.teams.TryGetValue(me.tid, out TeamState kept))
							LeaveTeam(kept);
					s2c_join_world_res join = new s2c_join_world_res();
					join.res = 1;
					join.cid = (uint)ch.cid;
					join.name = ch.name;
					join.carr = ch.carr;
					join.sex = ch.sex;
					join.camp = ch.camp;
					join.level = ch.lvl;
					join.exp = me.exp;
					join.gold = me.gold;
					join.yb = me.yb;
					join.pk_state = me.pk;
					Send(join);
					// The character's own hp and mp (the main screen shows them).
					SendAtt();
					s2c_qexp_change pts = new s2c_qexp_change();
					pts.add = (int)me.qexp;
					Send(pts);
					// The bound gems (the join answer carries gold and gems only).
					SendMoney();
					SendEqps();
					SendMap();
					SendMails();
					SendLevelCnts();
					SendTower();
					SendPet();
					SendFestivals();
					// The missions under way and those handed in, as their accept, kills and hand-in sent them.
					foreach (uint misid in me.missions.Keys)
						SendMission(misid, false);
					foreach (uint misid in me.finished)
						SendMission(misid, true);
					if (side.ClanOf(me.clanid) != null)
						SendClan(side.ClanOf(me.clanid));
					// A married character's couple, as the marriage sent it.
					if (me.spouse != 0)
						SendCouple(0, 0);
				}
				else if (ch != null)
				{
					_ = World(req) || Social(req) || Shop(req) || Level(req) || Missions(req) || Team(req) || Clan(req) || Skills(req) || Mail(req) || Arena(req) || More(req) || Items(req) || Activities(req);
				}
			}

			/// <summary>
			/// Refuses a request with a ServerErrorCode code.
			/// </summary>
			void Refuse(Iclient_requst req, int res)
			{
				s2c_err_msg err = new s2c_err_msg();
				err.tp = ((Protocol_base)req).msg_type_;
				err.res = res;
				Send(err);
			}

			void SendCharList()
			{
				s2c_char_list list = new s2c_char_list();
				list.res = 1;
				list.chars = account.chars;
				Send(list);
			}

			void SendMap()
			{
				s2c_ret_map_change map = new s2c_ret_map_change();
				map.mapid = mapid;
				map.x = x;
				map.y = y;
				map.iid = iid;
				map.gpid = line;
				lock (side)
					map.dpitms = new List<dropItem>(DropsHere().Values);
				Send(map);
				EnterView();
			}
		}
	}
}
