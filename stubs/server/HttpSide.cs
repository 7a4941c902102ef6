// Stands in for the game's web servers: login and server list, server enter (address, port and
// token of the game socket), config versions and the do.php config files, the update checks, and
// any other path as a file under data/server/www.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ServerStandIn
{
	public class HttpSide
	{
		StandInServer server;
		HttpListener listener;
		string Base { get { return "http://" + server.Host + ":" + server.HttpPort; } }

		// The config each do.php query and version key stands for (data/server/<name>.xml).
		static readonly string[][] configs = {
			new[] { "mpver", "maps" }, new[] { "genver", "general" }, new[] { "itmver", "items" },
			new[] { "sklver", "skils" }, new[] { "npcver", "npcs" }, new[] { "monver", "mons" },
			new[] { "lver", "carr_lvl" }, new[] { "misver", "mis" }, new[] { "lvlver", "level" },
			new[] { "mktver", "market" },
		};

		public HttpSide(StandInServer server)
		{
			this.server = server;
		}

		public int Start(string host, int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Parse(host), 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener = new HttpListener();
			listener.Prefixes.Add("http://" + host + ":" + port + "/");
			listener.Start();
			Thread t = new Thread(Loop);
			t.IsBackground = true;
			t.Start();
			return port;
		}

		public void Stop()
		{
			listener.Close();
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			int status = 200;
			byte[] body;
			try
			{
				Dictionary<string, string> args = Args(ctx.Request);
				string path = ctx.Request.Url.AbsolutePath;
				body = Answer(path, ctx.Request.Url.Query, args);
				if (body == null)
				{
					status = 404;
					body = Encoding.UTF8.GetBytes("not found");
				}
			}
			catch (Exception ex)
			{
				status = 500;
				body = Encoding.UTF8.GetBytes(ex.Message);
			}
			ctx.Response.StatusCode = status;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		byte[] Answer(string path, string query, Dictionary<string, string> args)
		{
			switch (path)
			{
				case "/login":
					return Text(LoginReply(Get(args, "unm"), Get(args, "pwd")));
				case "/enter":
					return Text(EnterReply(Get(args, "key")));
				case "/configver":
					return Text(ConfigVersions());
				case "/do.php":
					return ConfigFile(query);
				case "/update":
					return Text(UpdateReply(Get(args, "type")));
			}
			// The patcher's channel announcement: where this server keeps the notice board's text.
			if (path.EndsWith("/Anouncement.txt"))
				return Text("{\"AnouncementUrl\":\"" + Base + "/patch/anouncement.txt\"}");
			return StaticFile(path);
		}

		/// <summary>
		/// Login_url: the server list {"<n>": {sid, name, url}}, or {"r": 1} for a bad name or
		/// password. The url is this server's enter address for the account.
		/// </summary>
		string LoginReply(string unm, string pwd)
		{
			StandInServer.Account a = server.Login(unm, pwd);
			if (a == null)
				return "{\"r\":1}";
			string url = Base + "/enter?sid=1&key=" + server.NewToken(a);
			return "{\"0\":{\"sid\":1,\"name\":\"stand-in\",\"url\":\"" + url + "\"}}";
		}

		/// <summary>
		/// DoEnter: where the game socket is and the token to log in with there. server_ip carries
		/// this web side's port too, as the game builds its do.php address from it.
		/// </summary>
		string EnterReply(string key)
		{
			StandInServer.Account a = server.ByToken(key);
			if (a == null)
				return "-1";
			return "{\"server_ip\":\"" + server.Host + ":" + server.HttpPort + "\",\"server_port\":" + server.TcpPort
				+ ",\"token\":\"" + server.NewToken(a) + "\",\"uid\":" + a.uid + "}";
		}

		/// <summary>
		/// GetSvrConfigVerUrl: each config's version, its file's last write time (0 if missing); the
		/// versions the game reads but loads no file for are 0.
		/// </summary>
		string ConfigVersions()
		{
			StringBuilder sb = new StringBuilder("{");
			foreach (string[] c in configs)
			{
				string f = Path.Combine(server.DataDir, c[1] + ".xml");
				long ver = File.Exists(f) ? File.GetLastWriteTimeUtc(f).Ticks / TimeSpan.TicksPerSecond : 0;
				sb.Append("\"" + c[0] + "\":\"" + ver + "\",");
			}
			sb.Append("\"rpcver\":\"0\",\"tilver\":\"0\",\"mitmver\":\"0\",\"meriver\":\"0\",\"petver\":\"0\",\"sver\":\"1\"}");
			return sb.ToString();
		}

		/// <summary>
		/// do.php?sid=..&get_conf&name=X (or get_mons, get_maps, get_smap&id=N)&ver=..: the .cxml the
		/// game's config loaders read, built by ConfigBuilder from data/server/X.xml (mons.xml; the
		/// map list and map N from maps.xml).
		/// </summary>
		byte[] ConfigFile(string query)
		{
			Dictionary<string, string> q = Query(query);
			string name;
			if (q.ContainsKey("get_conf"))
				name = Get(q, "name");
			else if (q.ContainsKey("get_mons"))
				name = "mons";
			else if (q.ContainsKey("get_maps") || q.ContainsKey("get_smap"))
				name = "maps";
			else
				return null;
			string f = Path.Combine(server.DataDir, Path.GetFileName(name) + ".xml");
			if (!File.Exists(f))
				return null;
			byte[] xml = File.ReadAllBytes(f);
			if (q.ContainsKey("get_maps"))
				return ConfigBuilder.BuildMaps(xml);
			if (q.ContainsKey("get_smap"))
				return ConfigBuilder.BuildMap(xml, int.Parse(Get(q, "id")));
			return ConfigBuilder.BuildCxml(xml);
		}

		/// <summary>
		/// UpdateUrl (form type): 1 the app version, 2 the config update root, 3 the app download
		/// address (none), 4 the background update root; the roots are folders of this server.
		/// </summary>
		string UpdateReply(string type)
		{
			switch (type)
			{
				case "1":
					string f = Path.Combine(server.DataDir, "www", "appversion.txt");
					return File.Exists(f) ? File.ReadAllText(f).Trim() : "0";
				case "2":
					return Base + "/hot";
				case "4":
					return Base + "/background";
			}
			return string.Empty;
		}

		byte[] StaticFile(string path)
		{
			string root = Path.GetFullPath(Path.Combine(server.DataDir, "www"));
			string f = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
			if (!f.StartsWith(root) || !File.Exists(f))
				return null;
			return File.ReadAllBytes(f);
		}

		static byte[] Text(string s)
		{
			return Encoding.UTF8.GetBytes(s);
		}

		static string Get(Dictionary<string, string> d, string key)
		{
			string v;
			return d.TryGetValue(key, out v) ? v : null;
		}

		/// <summary>
		/// The query string and a url-encoded form body together.
		/// </summary>
		static Dictionary<string, string> Args(HttpListenerRequest req)
		{
			Dictionary<string, string> args = Query(req.Url.Query);
			if (req.HasEntityBody)
			{
				using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8))
				{
					foreach (KeyValuePair<string, string> kv in Query(r.ReadToEnd()))
						args[kv.Key] = kv.Value;
				}
			}
			return args;
		}

		static Dictionary<string, string> Query(string q)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (string part in q.TrimStart('?').Split('&'))
			{
				if (part.Length == 0)
					continue;
				int eq = part.IndexOf('=');
				string k = eq < 0 ? part : part.Substring(0, eq);
				string v = eq < 0 ? string.Empty : part.Substring(eq + 1);
				d[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
			}
			return d;
		}
	}
}
