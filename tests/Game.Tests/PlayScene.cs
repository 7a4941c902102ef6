using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using NetSocket;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The main scene as the start builds it (managers with the game's tables, the game's general
/// config, GUIManager's screens), and a socket on 127.0.0.1 that keeps what the game sends.
/// Tests that use it share its static state: they run in the "play" collection, one at a time.
/// </summary>
public static class PlayScene
{
	static TcpListener listener;
	static Socket peer;
	static readonly List<byte> inbox = new List<byte>();

	public static void Build(bool joined = true)
	{
		if (SystemManager.instance == null)
		{
			GameObject managers = new GameObject("ManagerControl");
			managers.SetActive(false);
			managers.AddComponent<GameManager>();
			SystemManager sm = managers.AddComponent<SystemManager>();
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
			// Lua scripts come from LuaBindingManager.scriptBytes (as from an asset bundle), not
			// from the game's script folders.
			sm.loadLuaScriptFromStreamingAsset = false;
			managers.SetActive(true);
			LoadConfigManager.clientGeneralConfig._loadConifg(File.ReadAllBytes(Path.Combine(dir, "generalConfigAsset.xml")));
			string server = Path.Combine(Application.streamingAssetsPath, "..", "server");
			LoadConfigManager.svrMissionConfig.LoadMissionConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "mis.xml"))));
			LoadConfigManager.svrNpcConfig.LoadNPCConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "npcs.xml"))));
			LoadConfigManager.svrSkillConfig.LoadSkillConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "skils.xml"))));
			LoadConfigManager.svrLevelConfig.LoadLevelConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "level.xml"))));
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			new GameObject("MapManager").AddComponent<MapManager>();
			// The spawned player's parts that the screens use (PlayController._Spawn adds them).
			PlayController player = new GameObject("Player").AddComponent<PlayController>();
			player.components.aiMgr = player.gameObject.AddComponent<AImgr>();
		}
		if (GUIManager.Instance == null)
		{
			// The screens' prefab values are the start's (example/Views).
			System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
			new GameObject("UI Root").AddComponent<GUIManager>();
			// The HUD, shown as the world's join shows it.
			GUIManager.MainGUIPanel.gameObject.SetActive(joined);
			PlayerLoop.Step(2);
		}
	}

	/// <summary>
	/// Joins the game's socket client to a listener of the test's own (again when a test before
	/// has taken the client elsewhere).
	/// </summary>
	public static void Connect()
	{
		if (peer != null && peer.Connected && NetworkManager.ClientHandle.IsConnected)
			return;
		if (listener == null)
		{
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
		}
		NetworkManager.ClientHandle.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		peer = listener.AcceptSocket();
		inbox.Clear();
		for (int i = 0; i < 100 && !NetworkManager.ClientHandle.IsConnected; i++)
		{
			System.Threading.Thread.Sleep(10);
			Connection.Update();
		}
	}

	/// <summary>
	/// The requests the game sent since the last call (waits briefly for them).
	/// </summary>
	public static List<Iclient_requst> Sent()
	{
		List<Iclient_requst> got = new List<Iclient_requst>();
		System.Threading.Thread.Sleep(50);
		byte[] buf = new byte[65536];
		while (peer.Available > 0)
		{
			int n = peer.Receive(buf);
			for (int i = 0; i < n; i++)
				inbox.Add(buf[i]);
		}
		while (inbox.Count >= 4)
		{
			int len = (int)BitConverter.ToUInt32(inbox.ToArray(), 0);
			if (inbox.Count < 4 + len)
				break;
			byte[] frame = inbox.GetRange(4, len).ToArray();
			inbox.RemoveRange(0, 4 + len);
			if (frame[0] != (byte)EnetCmdType.ENET_TYPE_RPCDATA)
				continue;
			BitsArray ba = new BitsArray();
			byte[] bits = new byte[frame.Length - 2];
			Buffer.BlockCopy(frame, 2, bits, 0, bits.Length);
			ba.set_byte_ary(bits);
			got.Add(MessageHandler.Handler(ba, frame[1], frame[0]));
		}
		return got;
	}

	/// <summary>
	/// The last request of type T the game sent, waiting for it up to 10 s (null if none came).
	/// </summary>
	public static T Last<T>() where T : class
	{
		for (int i = 0; i < 200; i++)
		{
			T got = Sent().FindLast(r => r is T) as T;
			if (got != null)
				return got;
		}
		return null;
	}

	/// <summary>
	/// A server reply, handed to the handler MsgManager joined to it.
	/// </summary>
	public static void Receive(Protocol_base msg)
	{
		// The joins are the game's (a MsgManager makes them); they are taken back afterwards so
		// that tests reading raw replies through MessageHandler see none.
		Dictionary<uint, Action<Iclient_requst>> saved = new Dictionary<uint, Action<Iclient_requst>>(MessageHandler.handlers);
		new MsgManager();
		try
		{
			BitsArray ba = new BitsArray();
			ba.set_byte_ary(msg.writebyte());
			MessageHandler.Handler(ba, 0, (ushort)EnetCmdType.ENET_TYPE_RPCDATA);
		}
		finally
		{
			MessageHandler.handlers.Clear();
			foreach (KeyValuePair<uint, Action<Iclient_requst>> kv in saved)
				MessageHandler.handlers[kv.Key] = kv.Value;
		}
	}

	public static void Click(GameObject go)
	{
		PlayerLoop.OnClick(go);
	}

	/// <summary>Taps the child at path below parent.</summary>
	public static void Click(Component parent, string path)
	{
		PlayerLoop.OnClick(parent.transform.Find(path).gameObject);
	}
}
