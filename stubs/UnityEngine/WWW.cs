// Stands in for Unity's WWW and WWWForm: a download over HTTP (System.Net.Http; a form is POSTed
// url-encoded) or from a file:// URL (or plain path), done on a worker thread; a coroutine can
// `yield return` it until isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] result = new byte[0];
		string err;
		AssetBundle bundle;

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Task.Run(() => Fetch(url, postData, headers));
		}

		void Fetch(string address, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
					if (postData != null)
					{
						req.Content = new ByteArrayContent(postData);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					HttpResponseMessage resp = http.SendAsync(req).Result;
					result = resp.Content.ReadAsByteArrayAsync().Result;
					if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
				else
				{
					string path = address;
					if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					{
						path = Uri.UnescapeDataString(path.Substring(7));
						while (path.StartsWith("//")) path = path.Substring(1);
					}
					if (File.Exists(path)) result = File.ReadAllBytes(path);
					else err = "Couldn't open file " + path;
				}
			}
			catch (Exception ex)
			{
				err = (ex.InnerException ?? ex).Message;
			}
			done = true;
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		/// <summary>
		/// Jumps from 0 to 1 only when the download finishes in this stub; Unity reports fractional
		/// progress while data arrives.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? result : new byte[0]; } }
		public string text { get { return done ? Encoding.UTF8.GetString(result).TrimStart('\uFEFF') : ""; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && done && err == null) bundle = new AssetBundle { data = result, name = Path.GetFileName(url) };
				return bundle;
			}
		}
		public override bool keepWaiting { get { return !done; } }
		/// <summary>
		/// The body is empty here, so disposing neither stops the running download nor frees
		/// anything; Unity's Dispose aborts an unfinished request.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}
}
