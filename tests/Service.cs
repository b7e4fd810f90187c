/*
 * Runs an HttpListener that answers each request in turn and records its path and query in
 * Requests. Paths under /r/ redirect without that prefix, and memberApi.php returns channel JSON
 * chosen by the first digit of streamid. Any other path gets a blank PNG.
 */
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace FC2Live.Tests
{
	// FC2 ライブのメンバー API と画像を返す、テストの中の HTTP リスナー (App.config が指す)
	static class Service
	{
		public const string Url = "http://127.0.0.1:18080";
		public static readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

		public static void Start()
		{
			var listener = new HttpListener();
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			// It runs as a background thread so it does not keep the process alive, and it serves
			// one request at a time.
			new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
		}

		static void Answer(HttpListenerContext c)
		{
			string path = c.Request.Url.AbsolutePath;
			Requests.Enqueue(c.Request.Url.PathAndQuery);
			byte[] body;
			if (path.StartsWith("/r/"))
			{
				// Substring(2) keeps the slash, so "/r/img/a.png" redirects to Url + "/img/a.png".
				c.Response.Redirect(Url + path.Substring(2));
				c.Response.Close();
				return;
			}
			if (path.EndsWith("memberApi.php"))
			{
				// 0 で始まる ID は配信が無く、9 で始まる ID は名前と画像が無い
				string id = c.Request.QueryString["streamid"];
				// The title carries "&amp;" so that decoding can be checked.
				body = Encoding.UTF8.GetBytes(id.StartsWith("0") ? "{\"status\":0}" : id.StartsWith("9") ? Member("", "番組" + id, "")
					: Member("配信者" + id, "番組" + id + " &amp; 雑談", Url + "/img/ch.png"));
			}
			else
			{
				// The size depends on the path: 120x24 for login, 60x90 for logo, otherwise 24x24.
				using (var bitmap = new Bitmap(path.Contains("login") ? 120 : path.Contains("logo") ? 60 : 24, path.Contains("logo") ? 90 : 24))
				using (var ms = new MemoryStream())
				{
					bitmap.Save(ms, ImageFormat.Png);
					body = ms.ToArray();
				}
			}
			c.Response.ContentLength64 = body.Length;
			// A HEAD request gets the length header but no body.
			if (c.Request.HttpMethod != "HEAD")
				c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}

		static string Member(string name, string title, string image)
		{
			return "{\"status\":1,\"data\":{\"channel_data\":{\"title\":\"" + title + "\",\"image\":\"" + image +
				"\",\"start\":\"2026-12-10 12:00:00\"},\"profile_data\":{\"name\":\"" + name + "\"}}}";
		}
	}
}
