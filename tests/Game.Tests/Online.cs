using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using NetSocket;
using NetSocket.Request;
using ServerStandIn;
using UnityEngine;
using Xunit;

// The game keeps its state in statics (the message handlers, the player, the open screens): the
// tests that sign its client in run alone, one at a time.
[CollectionDefinition("online", DisableParallelization = true)]
public class OnlineCollection
{
}

/// <summary>
/// Players on the server stand-in: the game's own client (NetworkManager.ClientHandle; its replies
/// go through MsgManager's joins to the screens of a GUIManager) and others on bare connections
/// whose replies are only kept.
/// </summary>
public class Online : IDisposable
{
	public StandInServer srv;
	public uint cid;
	public GUIManager gui;
	GameObject managers;
	List<Connection> peers = new List<Connection>();

	/// <summary>data: the stand-in's data folder (null: data/server).</summary>
	public Online(string name, ushort lvl, uint carr = 1, string data = null)
	{
		MessageHandler.handlers.Clear();
		PadBase.activePadBaseList.Clear();
		PadBase.cachePb = null;
		PadBase.callback = null;
		PadBase.needCallBack = false;
		RemotePlayerManager.Instance.Dispose();
		GameDataManager.Dispos();
		PlayerManager.characterInfo = new RoleInfo();
		MsgManager.instance = new MsgManager();
		// The character list and the map entry belong to the start's scenes, which are not built here.
		MessageHandler.handlers.Remove(new s2c_char_list().msg_type_);
		MessageHandler.handlers.Remove(new s2c_ret_map_change().msg_type_);
		srv = StandInServer.Start("127.0.0.1", 0, 0, data);
		managers = Managers();
		SocialPrefabs.Register();
		Configs(srv.DataDir);
		gui = new GameObject("UI Root").AddComponent<GUIManager>();
		StandInServer.Account a;
		cid = NewChar(name, lvl, carr, out a);
		NetworkManager.ClientHandle = new ClientHandler();
		NetworkManager.ClientHandle.Connect("127.0.0.1", srv.TcpPort, srv.NewToken(a), a.uid);
		Pump(() => NetworkManager.ClientHandle.IsConnected);
		Pump(() => false, 200);
		c2s_select_char sel = new c2s_select_char();
		sel.cid = cid;
		NetworkManager.ClientHandle.Send(sel);
		Pump(() => PlayerManager.characterInfo.cid == cid);
		// What opened at the entry (the camp choice...) is closed, as the player would.
		Pump(() => false, 100);
		foreach (PadBase pad in PadBase.activePadBaseList.ToArray())
			pad.ShowPad(false);
	}

	/// <summary>
	/// The managers as the start builds them: the game manager, the system
	/// manager with its database of data/StreamingAssets/DataBase.
	/// </summary>
	static GameObject Managers()
	{
		GameObject managers = new GameObject("ManagerControl");
		managers.SetActive(false);
		managers.AddComponent<GameManager>();
		SystemManager sm = managers.AddComponent<SystemManager>();
		managers.AddComponent<LoadConfigManager>();
		string dir = Path.Combine(Application.streamingAssetsPath, "DataBase");
		foreach (FieldInfo f in typeof(DataBase).GetFields())
		{
			if (f.FieldType != typeof(TextAsset))
				continue;
			string file = Path.Combine(dir, f.Name + ".txt");
			if (!File.Exists(file))
				file = Path.Combine(dir, f.Name + ".xml");
			TextAsset asset = new TextAsset(File.Exists(file) ? File.ReadAllText(file) : "");
			asset.name = f.Name;
			f.SetValue(sm.m_database, asset);
		}
		managers.SetActive(true);
		return managers;
	}

	/// <summary>
	/// The configs the login loads: the client's from the database, the server's as the stand-in
	/// serves them.
	/// </summary>
	static void Configs(string dir)
	{
		LoadConfigManager.LoadClientConfig();
		LoadConfigManager.svrGeneralConfig.LoadGeneralConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(dir, "general.xml"))));
		LoadConfigManager.svrLevelConfig.LoadLevelConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(dir, "level.xml"))));
	}

	uint NewChar(string name, ushort lvl, uint carr, out StandInServer.Account a)
	{
		a = srv.Login(name, "pw");
		c2s_creat_char c = new c2s_creat_char();
		c.name = name;
		c.carr = carr;
		// As the create screen: classes 3 and 4 are women.
		c.sex = carr > 2 ? 1u : 0u;
		CharInfo ch = srv.CreateChar(a, c);
		ch.lvl = lvl;
		return (uint)ch.cid;
	}

	/// <summary>
	/// Another player online (the replies it gets go to got); returns its cid.
	/// </summary>
	public uint Peer(string name, ushort lvl, List<Iclient_requst> got)
	{
		StandInServer.Account a;
		uint pcid = NewChar(name, lvl, 1, out a);
		Connection conn = new Connection();
		string token = srv.NewToken(a);
		conn.OnConnect = () =>
		{
			c2s_ask_login login = new c2s_ask_login();
			login.token = token;
			login.uid = a.uid;
			conn.Write(login.writebyte());
			c2s_select_char sel = new c2s_select_char();
			sel.cid = pcid;
			conn.Write(sel.writebyte());
		};
		conn.OnRpcDataReceive = data =>
		{
			BitsArray ba = new BitsArray();
			byte[] bits = new byte[data.Length - 1];
			Buffer.BlockCopy(data, 1, bits, 0, bits.Length);
			ba.set_byte_ary(bits);
			uint type = ba.read_uint(16);
			ba.set_byte_ary(bits);
			foreach (Type t in typeof(MessageHandler).Assembly.GetTypes())
			{
				object[] attrs = t.GetCustomAttributes(typeof(MessagePortalAttribute), false);
				if (attrs.Length > 0 && ((MessagePortalAttribute)attrs[0]).type == type)
				{
					Iclient_requst icr = (Iclient_requst)Activator.CreateInstance(t);
					icr.readbyte(ba);
					lock (got)
						got.Add(icr);
				}
			}
		};
		conn.Connect("127.0.0.1", srv.TcpPort, 0);
		peers.Add(conn);
		Pump(() => { lock (got) return got.Exists(m => m is s2c_join_world_res); });
		return pcid;
	}

	public void PeerSend(int i, Protocol_base req)
	{
		peers[i].Write(req.writebyte());
	}

	/// <summary>The peer's connection ends (its logout or change role).</summary>
	public void PeerQuit(int i)
	{
		peers[i].Disconnect();
	}

	/// <summary>
	/// Runs the client's frames (socket callbacks, timers) until done() or ms have passed.
	/// </summary>
	public static bool Pump(Func<bool> done, int ms = 10000)
	{
		for (int t = 0; t < ms; t += 5)
		{
			Connection.Update();
			PlayerLoop.Step(1);
			if (done())
				return true;
			Thread.Sleep(5);
		}
		return false;
	}

	public void Dispose()
	{
		NetworkManager.ClientHandle.Disconnect(false);
		foreach (Connection c in peers)
			c.Disconnect();
		srv.Stop();
		UnityEngine.Object.DestroyImmediate(gui.gameObject);
		UnityEngine.Object.DestroyImmediate(managers);
		MsgManager.instance = new MsgManager();
	}
}
