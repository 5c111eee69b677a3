// Stand-in for the game's server: an HttpListener on 127.0.0.1 that answers the requests of
// ServerConnection from the files in its data folder.
//   GET  /master        {"server_status": <data/server_status.txt or "open">, "master": <data/master.json>}
//   GET  /texts/<lang>  data/texts/<lang>.json, 404 when there is no such file
//   POST /play_log      the JSON body is written to standard output as one line; answers {}
// Usage: GameServer [PORT (8730)] [DATA_DIR (the data folder beside the program)]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GameServerStandIn {
	public static class Server {
		public const int DefaultPort = 8730;

		public static void Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
			string data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
			HttpListener listener = Start(port, data);
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/ serving " + Path.GetFullPath(data));
			Task.Delay(-1).Wait();
		}

		// Starts answering on http://127.0.0.1:port/ in the background; Stop() the listener to end it.
		public static HttpListener Start(int port, string dataDir) {
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(async () => {
				while (listener.IsListening) {
					HttpListenerContext context;
					try { context = await listener.GetContextAsync(); }
					catch (Exception) when (!listener.IsListening) { return; }
					try { Answer(context, dataDir); }
					catch (Exception e) {
						Console.WriteLine(context.Request.Url.AbsolutePath + " 500 " + e.Message);
						context.Response.StatusCode = 500;
						context.Response.Close();
					}
				}
			});
			return listener;
		}

		static void Answer(HttpListenerContext context, string dataDir) {
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			int code = 200;
			string body;
			Match texts = Regex.Match(path, "^/texts/([A-Za-z0-9_-]+)$");
			if (request.HttpMethod == "GET" && path == "/master") {
				string status = File.Exists(Path.Combine(dataDir, "server_status.txt"))
					? File.ReadAllText(Path.Combine(dataDir, "server_status.txt")).Trim() : "open";
				body = "{\"server_status\":" + JsonSerializer.Serialize(status) + ",\"master\":" + File.ReadAllText(Path.Combine(dataDir, "master.json")) + "}";
			} else if (request.HttpMethod == "GET" && texts.Success && File.Exists(Path.Combine(dataDir, "texts", texts.Groups[1].Value + ".json"))) {
				body = File.ReadAllText(Path.Combine(dataDir, "texts", texts.Groups[1].Value + ".json"));
			} else if (request.HttpMethod == "POST" && path == "/play_log") {
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
					Console.WriteLine("play_log " + reader.ReadToEnd());
				body = "{}";
			} else {
				code = 404;
				body = "{\"error\":\"not found\"}";
			}
			Console.WriteLine(request.HttpMethod + " " + path + " " + code);
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = code;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
