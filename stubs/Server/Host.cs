// Stands in for the game's server: the HTTP side on 127.0.0.1 (API answers as JSON, data files under /download/, and
// the develop menu's host list /host_list.txt).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>An answer other than 200: the status and a message, sent as {"error":status,"message":...}.</summary>
	public class ApiError : Exception
	{
		public readonly int Status;
		public ApiError(int status, string message) : base(message) { Status = status; }
	}

	public sealed class Host : IDisposable
	{
		static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly HttpListener listener = new HttpListener();
		readonly Api api;
		readonly string downloads;

		public string BaseUrl { get; private set; }

		Host(int port, string dataDir, string stateFile)
		{
			BaseUrl = "http://127.0.0.1:" + port;
			api = new Api(new Store(dataDir, stateFile));
			downloads = Path.GetFullPath(Path.Combine(dataDir, "download"));
			listener.Prefixes.Add(BaseUrl + "/");
		}

		public static Host Start(int port, string dataDir, string stateFile = null)
		{
			var host = new Host(port, dataDir, stateFile);
			host.listener.Start();
			Task.Run(host.Loop);
			return host;
		}

		async Task Loop()
		{
			while (listener.IsListening) {
				HttpListenerContext ctx;
				try {
					ctx = await listener.GetContextAsync();
				} catch (Exception) {
					return; // stopped
				}
				try {
					Serve(ctx);
				} catch (Exception e) {
					Console.Error.WriteLine(e);
				}
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath.Trim('/');
			if (path == HostList) {
				// the develop menu's servers to connect to, a "name,url" line each: this one
				Console.WriteLine("200 /" + path);
				Send(ctx, 200, "text/plain", Encoding.UTF8.GetBytes("このマシン (" + BaseUrl + ")," + BaseUrl + "\n"));
				return;
			}
			if (path.StartsWith("download/")) {
				ServeFile(ctx, Uri.UnescapeDataString(path.Substring("download/".Length)));
				return;
			}
			string body;
			using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			JsonNode answer;
			int status = 200;
			try {
				var param = string.IsNullOrWhiteSpace(body) ? new JsonObject() : (JsonNode.Parse(body) as JsonObject ?? new JsonObject());
				lock (api) {
					answer = api.Handle(path, ctx.Request.Headers["X-Device-Id"], (JsonObject)param);
				}
			} catch (ApiError e) {
				status = e.Status;
				answer = new JsonObject { ["error"] = e.Status, ["message"] = e.Message };
			} catch (Exception e) {
				status = e is JsonException ? 400 : 500;
				answer = new JsonObject { ["error"] = status, ["message"] = e.Message };
				if (status == 500) Console.Error.WriteLine(e);
			}
			Console.WriteLine(status + " /" + path);
			Send(ctx, status, "application/json", Encoding.UTF8.GetBytes(answer.ToJsonString(Json)));
		}

		void ServeFile(HttpListenerContext ctx, string name)
		{
			string file = Path.GetFullPath(Path.Combine(downloads, name));
			if (name == VersionList && !File.Exists(file)) {
				Console.WriteLine("200 /download/" + name);
				Send(ctx, 200, "application/json", Encoding.UTF8.GetBytes(ListFiles().ToJsonString(Json)));
				return;
			}
			if (!file.StartsWith(downloads + Path.DirectorySeparatorChar) || !File.Exists(file)) {
				Console.WriteLine("404 /download/" + name);
				Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				return;
			}
			Console.WriteLine("200 /download/" + name);
			Send(ctx, 200, "application/octet-stream", File.ReadAllBytes(file));
		}

		const string VersionList = "versionlist.json";
		const string HostList = "host_list.txt";

		/// <summary>The download list the client checks its cache against: each file's name (path under download/), size and hash.</summary>
		JsonArray ListFiles()
		{
			var list = new JsonArray();
			if (!Directory.Exists(downloads)) return list;
			foreach (string file in Directory.GetFiles(downloads, "*", SearchOption.AllDirectories)) {
				byte[] bytes = File.ReadAllBytes(file);
				list.Add(new JsonObject {
					["name"] = Path.GetRelativePath(downloads, file).Replace(Path.DirectorySeparatorChar, '/'),
					["size"] = bytes.Length,
					["hash"] = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(bytes)).ToLowerInvariant(),
				});
			}
			return list;
		}

		static void Send(HttpListenerContext ctx, int status, string type, byte[] bytes)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		public void Dispose()
		{
			listener.Stop();
			listener.Close();
		}
	}
}
