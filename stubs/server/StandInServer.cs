// Stands in for the game's servers: the accounts, tokens and characters both sides share, kept in
// memory for the life of the process.
using System;
using System.Collections.Generic;
using System.IO;
using NetSocket.Request;

namespace ServerStandIn
{
	public class StandInServer
	{
		public string Host;
		public int HttpPort;
		public int TcpPort;
		public string DataDir;

		HttpSide http;
		GameSide game;

		public class Account
		{
			public string name, pwd;
			public uint uid;
			public List<CharInfo> chars = new List<CharInfo>();
		}

		public Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		public Dictionary<string, Account> tokens = new Dictionary<string, Account>();
		uint nextUid = 1000;
		int nextCid = 1;

		public static StandInServer Start(string host, int httpPort, int tcpPort, string dataDir)
		{
			StandInServer s = new StandInServer();
			s.Host = host;
			s.DataDir = dataDir ?? FindData();
			s.game = new GameSide(s);
			s.TcpPort = s.game.Start(host, tcpPort);
			s.http = new HttpSide(s);
			s.HttpPort = s.http.Start(host, httpPort);
			return s;
		}

		public void Stop()
		{
			http.Stop();
			game.Stop();
		}

		/// <summary>
		/// data/server from the working directory or one of the folders above the program.
		/// </summary>
		static string FindData()
		{
			string[] starts = { Directory.GetCurrentDirectory(), AppContext.BaseDirectory };
			foreach (string start in starts)
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "data", "server");
					if (Directory.Exists(p))
						return p;
				}
			}
			return Path.Combine(Directory.GetCurrentDirectory(), "data", "server");
		}

		/// <summary>
		/// Web login: a new name makes an account with that password; a known one must match.
		/// </summary>
		public Account Login(string unm, string pwd)
		{
			if (string.IsNullOrEmpty(unm) || string.IsNullOrEmpty(pwd))
				return null;
			lock (this)
			{
				Account a;
				if (!accounts.TryGetValue(unm, out a))
				{
					a = new Account();
					a.name = unm;
					a.pwd = pwd;
					a.uid = nextUid++;
					accounts[unm] = a;
				}
				return a.pwd == pwd ? a : null;
			}
		}

		/// <summary>
		/// A fresh token for the game socket's login.
		/// </summary>
		public string NewToken(Account a)
		{
			string token = Guid.NewGuid().ToString("N");
			lock (this)
				tokens[token] = a;
			return token;
		}

		public Account ByToken(string token)
		{
			lock (this)
			{
				Account a;
				return token != null && tokens.TryGetValue(token, out a) ? a : null;
			}
		}

		/// <summary>
		/// The character cid of any account, or null.
		/// </summary>
		public CharInfo FindChar(uint cid)
		{
			lock (this)
			{
				foreach (Account a in accounts.Values)
				{
					CharInfo c = a.chars.Find(e => (uint)e.cid == cid);
					if (c != null)
						return c;
				}
				return null;
			}
		}

		/// <summary>
		/// The character of that name of any account (exact: the same letters, else letter case aside), or null.
		/// </summary>
		public CharInfo FindCharByName(string name, bool exact)
		{
			lock (this)
			{
				foreach (Account a in accounts.Values)
				{
					CharInfo c = a.chars.Find(e => string.Equals(e.name, name, exact ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase));
					if (c != null)
						return c;
				}
				return null;
			}
		}

		public CharInfo CreateChar(Account a, c2s_creat_char req)
		{
			lock (this)
			{
				CharInfo c = new CharInfo();
				c.cid = nextCid++;
				c.name = req.name;
				c.carr = (ushort)req.carr;
				c.sex = (ushort)req.sex;
				c.camp = req.camp;
				c.lvl = 1;
				c.clvl = 0;
				c.crtm = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				a.chars.Add(c);
				return c;
			}
		}
	}
}
