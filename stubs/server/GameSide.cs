// Stands in for the game socket server: speaks the game's framing (NetSocket.Package) and messages
// (NetSocket.Request, read and written by their own classes), logs in with the token the HTTP side
// handed out, keeps each player's characters, map, position, titles and VIP state in memory and
// answers each request with the reply the client reads.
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
	public class GameSide
	{
		StandInServer server;
		TcpListener listener;
		uint nextIid = 1;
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
		/// The map a level (instance) template is played on, from data/server/level.xml.
		/// </summary>
		uint LevelMap(uint ltpid)
		{
			string f = Path.Combine(server.DataDir, "level.xml");
			if (File.Exists(f))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(f);
				XmlElement lvl = doc.SelectSingleNode("//lvl[@tpid='" + ltpid + "']") as XmlElement;
				if (lvl != null && lvl.HasAttribute("map"))
					return uint.Parse(lvl.GetAttribute("map"));
			}
			return START_MAP;
		}

		class Session
		{
			public GameSide side;
			public TcpClient tcp;
			NetworkStream stream;
			StandInServer.Account account;
			CharInfo ch;
			uint iid;
			uint mapid = START_MAP;
			uint x = 5000, y = 5000;
			List<msg_achives> achives = new List<msg_achives>();
			uint curAchive;
			vip_info vip = new vip_info();
			List<msg_sell_data> bought = new List<msg_sell_data>();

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
							Handle(work);
					}
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine("[server] session ended: " + ex.Message);
				}
				tcp.Close();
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

			void Write(byte[] frame)
			{
				lock (this)
					stream.Write(frame, 0, frame.Length);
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
					side.server.CreateChar(account, (c2s_creat_char)req);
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
					lock (side)
						iid = side.nextIid++;
					s2c_join_world_res join = new s2c_join_world_res();
					join.res = 1;
					join.cid = (uint)ch.cid;
					join.name = ch.name;
					join.carr = ch.carr;
					join.sex = ch.sex;
					join.camp = ch.camp;
					join.level = ch.lvl;
					Send(join);
					SendMap();
				}
				else if (ch == null)
				{
					return;
				}
				else if (req is c2s_goto_map)
				{
					mapid = ((c2s_goto_map)req).map_id;
					SendMap();
				}
				else if (req is c2s_begin_change_map)
				{
					mapid = ((c2s_begin_change_map)req).gto;
					SendMap();
				}
				else if (req is c2s_create_lvl)
				{
					mapid = side.LevelMap(((c2s_create_lvl)req).ltpid);
					SendMap();
				}
				else if (req is c2s_enter_lvl)
				{
					mapid = side.LevelMap(((c2s_enter_lvl)req).llid);
					SendMap();
				}
				else if (req is c2s_change_line)
				{
					SendMap();
				}
				else if (req is c2s_get_line_info)
				{
					s2c_line_info_res lines = new s2c_line_info_res();
					lines.nor_line = 2;
					lines.line_busy = new List<uint> { 1, 0 };
					Send(lines);
				}
				else if (req is c2s_move)
				{
					c2s_move mv = (c2s_move)req;
					x = mv.to_x;
					y = mv.to_y;
				}
				else if (req is c2s_chat_msg)
				{
					c2s_chat_msg chat = (c2s_chat_msg)req;
					s2c_chat_msg echo = new s2c_chat_msg();
					echo.tp = chat.tp;
					echo.cid = (uint)ch.cid;
					echo.nm = ch.name;
					echo.msg = chat.msg;
					echo.sex = ch.sex;
					echo.carr = ch.carr;
					echo.camp = ch.camp;
					echo.selfflag = 1;
					Send(echo);
				}
				else if (req is c2s_get_player_detail_info)
				{
					s2c_player_detail_info info = new s2c_player_detail_info();
					info.cid = (uint)ch.cid;
					info.name = ch.name;
					info.level = ch.lvl;
					info.hp = info.max_hp = 100 * ch.lvl;
					Send(info);
				}
				else if (req is c2s_query_ply_info)
				{
					CharInfo other = side.server.FindChar(((c2s_query_ply_info)req).cid);
					if (other == null)
						return;
					s2c_query_ply_info_res info = new s2c_query_ply_info_res();
					info.cid = (uint)other.cid;
					info.name = other.name;
					info.level = other.lvl;
					info.carr = other.carr;
					info.carrlvl = other.clvl;
					info.sex = other.sex;
					info.camp = other.camp;
					info.hp = info.max_hp = 100 * other.lvl;
					Send(info);
				}
				else if (req is c2s_respawn)
				{
					s2c_self_attchange att = new s2c_self_attchange();
					att.hp = att.max_hp = 100 * ch.lvl;
					Send(att);
				}
				else if (req is c2s_cast_self_skill || req is c2s_cast_target_skill || req is c2s_cast_ground_skill)
				{
					s2c_cast_skill_res res = new s2c_cast_skill_res();
					res.res = 1;
					Send(res);
				}
				else if (req is c2s_get_archives_res)
				{
					s2c_get_archives_res res = new s2c_get_archives_res();
					res.achives = achives;
					Send(res);
				}
				else if (req is c2s_set_cur_archive)
				{
					c2s_set_cur_archive set = (c2s_set_cur_archive)req;
					s2c_cur_archive_change res = new s2c_cur_archive_change();
					res.iid = iid;
					res.oldachid = curAchive;
					curAchive = set.is_active ? set.archiveid : 0;
					res.newachid = curAchive;
					Send(res);
				}
				else if (req is c2s_get_vip)
				{
					c2s_get_vip get = (c2s_get_vip)req;
					if (get.awdtp != 0 && vip.vip >= get.lvl)
					{
						if (vip.fbvip_awd == null)
							vip.fbvip_awd = new List<fbvip_awd>();
						fbvip_awd awd = new fbvip_awd();
						awd.lvl = get.lvl;
						awd.get_state = 2;
						vip.fbvip_awd.Add(awd);
					}
					s2c_get_vip_res res = new s2c_get_vip_res();
					res.vip_data = vip;
					Send(res);
				}
				else if (req is c2s_sell_data)
				{
					s2c_sell_data res = new s2c_sell_data();
					res.data = bought;
					Send(res);
				}
				else if (req is c2s_buy_item)
				{
					c2s_buy_item buy = (c2s_buy_item)req;
					msg_sell_data b = bought.Find(e => e.id == buy.tpid.ToString());
					if (b == null)
					{
						b = new msg_sell_data();
						b.id = buy.tpid.ToString();
						bought.Add(b);
					}
					b.cnt += Math.Max(1u, buy.cnt);
				}
				else if (req is c2s_clanter)
				{
					s2c_clanter_res res = new s2c_clanter_res();
					res.show_ply_list = new List<msg_clanter_show_ply>();
					Send(res);
				}
				else if (req is c2s_ply_msg)
				{
					c2s_ply_msg ply = (c2s_ply_msg)req;
					s2c_ply_msg res = new s2c_ply_msg();
					res.tp = ply.tp;
					res.subtp = ply.subtp;
					res.name = ch.name;
					Send(res);
				}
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
				Send(map);
			}
		}
	}
}
