// Stand-in for the video service that YoutubeAPIWrapper calls: its OAuth token endpoint (refresh-token
// grant) and the liveBroadcasts / liveStreams lists of its API, on 127.0.0.1. Client, users, refresh tokens,
// broadcasts and streams come from the data file it is given; it issues access tokens and checks them.
// Run: mono VideoServiceServer.exe <data.json> [port]   (prints its base address, then one line per request)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VideoServiceServer {
	public sealed class VideoService : IDisposable {
		private readonly JObject data;
		private readonly HttpListener listener = new HttpListener();
		private readonly Dictionary<string, JObject> accessTokens = new Dictionary<string, JObject>();

		public string Url { get; }

		public VideoService(string dataFile, int port = 0) {
			data = JObject.Parse(File.ReadAllText(dataFile));
			if (port == 0) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = $"http://127.0.0.1:{port}/";
			listener.Prefixes.Add(Url);
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
		}

		private void OnRequest(IAsyncResult result) {
			HttpListenerContext context;
			try {
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnRequest, null);
			} catch (Exception) {
				return; // stopped
			}
			int status;
			JObject reply;
			lock (accessTokens) {
				status = Handle(context.Request, out reply);
			}
			Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery} -> {status}");
			byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		private int Handle(HttpListenerRequest request, out JObject reply) {
			string path = request.Url.AbsolutePath;
			if (request.HttpMethod == "POST" && path == "/token") {
				return Token(request, out reply);
			}
			if (request.HttpMethod != "GET" || (path != "/youtube/v3/liveBroadcasts" && path != "/youtube/v3/liveStreams")) {
				return ApiError(404, "Not Found", out reply);
			}
			string auth = request.Headers["Authorization"] ?? "";
			JObject user;
			if (!auth.StartsWith("Bearer ") || !accessTokens.TryGetValue(auth.Substring(7), out user)) {
				return ApiError(401, "Request had invalid authentication credentials.", out reply);
			}
			// The part query parameter is ignored, and every item comes back with the same fields,
			// whereas the real API requires part and returns only the parts it names.
			IEnumerable<JToken> items;
			if (path == "/youtube/v3/liveBroadcasts") {
				if (request.QueryString["mine"] != "true") {
					return ApiError(400, "No filter selected.", out reply);
				}
				bool activeOnly = request.QueryString["broadcastType"] == "activeEvent";
				// All matches come back at once, with no maxResults or pageToken handling, whereas
				// the real liveBroadcasts list returns five items per page by default.
				items = user["broadcasts"].Where(b => !activeOnly || (bool)b["active"]).Select(b => new JObject {
					["id"] = b["id"],
					["contentDetails"] = new JObject { ["boundStreamId"] = b["boundStreamId"] }
				});
			} else {
				string[] ids = (request.QueryString["id"] ?? "").Split(',');
				items = user["streams"].Where(s => ids.Contains((string)s["id"])).Select(s => new JObject {
					["id"] = s["id"],
					["cdn"] = new JObject {
						["ingestionInfo"] = new JObject { ["ingestionAddress"] = s["ingestionAddress"], ["streamName"] = s["streamName"] }
					}
				});
			}
			reply = new JObject { ["items"] = new JArray(items) };
			return 200;
		}

		private int Token(HttpListenerRequest request, out JObject reply) {
			string body;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			var form = HttpUtility.ParseQueryString(body);
			if (form["client_id"] != (string)data["client"]["id"] || form["client_secret"] != (string)data["client"]["secret"]) {
				return TokenError(401, "invalid_client", out reply);
			}
			if (form["grant_type"] != "refresh_token") {
				return TokenError(400, "unsupported_grant_type", out reply);
			}
			var user = data["users"].FirstOrDefault(u => (string)u["refreshToken"] == form["refresh_token"]) as JObject;
			if (user == null) {
				return TokenError(400, "invalid_grant", out reply);
			}
			string accessToken = Guid.NewGuid().ToString("N");
			// These tokens never expire even though expires_in is reported, whereas Google's
			// access tokens stop working after that time.
			accessTokens[accessToken] = user;
			reply = new JObject { ["access_token"] = accessToken, ["expires_in"] = 3599, ["token_type"] = "Bearer" };
			return 200;
		}

		private static int TokenError(int status, string error, out JObject reply) {
			reply = new JObject { ["error"] = error };
			return status;
		}

		private static int ApiError(int status, string message, out JObject reply) {
			reply = new JObject { ["error"] = new JObject { ["code"] = status, ["message"] = message } };
			return status;
		}

		public void Dispose() {
			listener.Close();
		}

		private static void Main(string[] args) {
			using (var service = new VideoService(args[0], args.Length > 1 ? int.Parse(args[1]) : 0)) {
				Console.WriteLine(service.Url);
				System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
			}
		}
	}
}
