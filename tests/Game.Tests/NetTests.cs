using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using NetSocket;
using NetSocket.Request;
using ServerStandIn;
using Xunit;

[Collection("play")]
public class NetTests
{
	// A frame cut anywhere waits for the rest; the whole frame gives back the message it carried.
	[Fact]
	public void FrameSplitAcrossReadsDecodesToTheSameMessage()
	{
		c2s_move mv = new c2s_move();
		mv.frm_x = 1234;
		mv.to_y = 98765;
		mv.start_tm = 42;
		mv.is_skill_move = true;
		byte[] msg = mv.writebyte();
		byte[] body = new byte[msg.Length + 1];
		Buffer.BlockCopy(msg, 0, body, 1, msg.Length);
		byte[] frame = Package.Pack(EnetCmdType.ENET_TYPE_RPCDATA, body);

		Package p = new Package();
		p.Push(frame, 3);
		Assert.Null(p.Pop());
		byte[] rest = new byte[frame.Length - 3];
		Buffer.BlockCopy(frame, 3, rest, 0, rest.Length);
		p.Push(rest, rest.Length);
		DoWorkObject work = p.Pop();
		Assert.Null(p.Pop());

		Assert.Equal((ushort)EnetCmdType.ENET_TYPE_RPCDATA, work.mess_type);
		BitsArray ba = new BitsArray();
		byte[] bits = new byte[work.obj.Length - 1];
		Buffer.BlockCopy(work.obj, 1, bits, 0, bits.Length);
		ba.set_byte_ary(bits);
		c2s_move back = Assert.IsType<c2s_move>(MessageHandler.Handler(ba, work.obj[0], work.mess_type));
		Assert.Equal(1234u, back.frm_x);
		Assert.Equal(98765u, back.to_y);
		Assert.Equal(42u, back.start_tm);
		Assert.True(back.is_skill_move);
		Assert.False(back.is_rocker);
	}

	// Web login, enter and a do.php config the game's loader reads; then on the socket: login with the token, create a character, select
	// it and enter the map; and a heartbeat sets the ping and the server clock.
	[Fact]
	public async Task LoginCreateSelectAndEnterMapAgainstTheServerStandIn()
	{
		StandInServer srv = StandInServer.Start("127.0.0.1", 0, 0, null);
		try
		{
			HttpClient http = new HttpClient();
			string web = "http://127.0.0.1:" + srv.HttpPort;
			FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "unm", "ann" }, { "pwd", "pw" } });
			JsonElement list = JsonDocument.Parse(await (await http.PostAsync(web + "/login", form)).Content.ReadAsStringAsync()).RootElement;
			string enterUrl = list.GetProperty("0").GetProperty("url").GetString();
			JsonElement enter = JsonDocument.Parse(await http.GetStringAsync(enterUrl)).RootElement;
			byte[] general = await http.GetByteArrayAsync("http://" + enter.GetProperty("server_ip").GetString() + "/do.php?sid=1&get_conf&name=general&ver=1");
			Assert.NotNull(ConfigBuilder.Cxml(general)["game"]);

			List<Iclient_requst> got = new List<Iclient_requst>();
			Connection conn = new Connection();
			conn.OnConnect = () =>
			{
				c2s_ask_login login = new c2s_ask_login();
				login.token = enter.GetProperty("token").GetString();
				login.uid = enter.GetProperty("uid").GetUInt32();
				conn.Write(login.writebyte());
			};
			conn.OnRpcDataReceive = data =>
			{
				BitsArray ba = new BitsArray();
				byte[] bits = new byte[data.Length - 1];
				Buffer.BlockCopy(data, 1, bits, 0, bits.Length);
				ba.set_byte_ary(bits);
				got.Add(MessageHandler.Handler(ba, data[0], (ushort)EnetCmdType.ENET_TYPE_RPCDATA));
			};
			conn.Connect(enter.GetProperty("server_ip").GetString(), enter.GetProperty("server_port").GetInt32(), 0);

			s2c_char_list chars = Next<s2c_char_list>(got);
			Assert.Equal(1, chars.res);
			Assert.Empty(chars.chars);

			c2s_creat_char create = new c2s_creat_char();
			create.name = "Hero";
			create.carr = 2;
			conn.Write(create.writebyte());
			chars = Next<s2c_char_list>(got);
			Assert.Single(chars.chars);
			Assert.Equal("Hero", chars.chars[0].name);
			Assert.Equal(2, chars.chars[0].carr);

			c2s_select_char select = new c2s_select_char();
			select.cid = (uint)chars.chars[0].cid;
			conn.Write(select.writebyte());
			Assert.Equal("Hero", Next<s2c_join_world_res>(got).name);
			s2c_ret_map_change map = Next<s2c_ret_map_change>(got);
			Assert.Equal(1u, map.mapid);
			Assert.True(map.iid > 0);

			conn.HeartBeat();
			for (int i = 0; i < 500 && conn.serverPing < 0; i++)
			{
				Thread.Sleep(10);
				Connection.Update();
			}
			Assert.True(conn.serverPing >= 0);
			Assert.True(Math.Abs(Connection.cur_server_tm - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) < 5000);
			conn.Disconnect();
		}
		finally
		{
			srv.Stop();
		}
	}

	// Runs the frame loop's dispatch until a message of type T has arrived, and takes it.
	static T Next<T>(List<Iclient_requst> got) where T : class, Iclient_requst
	{
		for (int i = 0; i < 500; i++)
		{
			Connection.Update();
			for (int j = 0; j < got.Count; j++)
			{
				T t = got[j] as T;
				if (t != null)
				{
					got.RemoveRange(0, j + 1);
					return t;
				}
			}
			Thread.Sleep(10);
		}
		throw new TimeoutException("no " + typeof(T).Name);
	}
}
