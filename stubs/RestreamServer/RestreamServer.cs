// Stands in for the streaming service's REST API (used by RestreamAPIWrapper): POST oauth/token
// (authorization_code and refresh_token grants, client credentials as Basic auth), GET v2/user/profile
// and GET v2/user/streamKey (Bearer). Listens on 127.0.0.1 only; users come from a JSON data file:
// [{ "code", "id", "username", "email", "streamKey" }, ...].
// Run: mono RestreamServer.exe [users.json] [port]   (defaults: users.json beside the exe, 8402)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

public class RestreamServer
{
    class Grant
    {
        public Dictionary<string, object> User;
        public string ClientAuth;
    }

    readonly JavaScriptSerializer json = new JavaScriptSerializer();
    readonly List<Dictionary<string, object>> users;
    readonly Dictionary<string, Grant> refreshTokens = new Dictionary<string, Grant>();
    readonly Dictionary<string, Dictionary<string, object>> accessTokens = new Dictionary<string, Dictionary<string, object>>();
    readonly HttpListener listener = new HttpListener();

    public string BaseUrl { get; private set; }

    public RestreamServer(string dataFile, int port)
    {
        users = json.Deserialize<List<Dictionary<string, object>>>(File.ReadAllText(dataFile));
        BaseUrl = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(BaseUrl);
    }

    public static int FreePort()
    {
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                lock (this) Handle(context);
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    void Handle(HttpListenerContext context)
    {
        var request = context.Request;
        string path = request.Url.AbsolutePath.TrimEnd('/');
        string auth = request.Headers["Authorization"] ?? "";
        int status = 200;
        object body;

        if (path == "/oauth/token" && request.HttpMethod == "POST")
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            body = Token(form, auth, ref status);
        }
        else if ((path == "/v2/user/profile" || path == "/v2/user/streamKey") && request.HttpMethod == "GET")
        {
            Dictionary<string, object> user;
            if (!auth.StartsWith("Bearer ") || !accessTokens.TryGetValue(auth.Substring(7), out user))
            {
                status = 401;
                context.Response.AddHeader("WWW-Authenticate", "Bearer error=\"invalid_token\"");
                body = Error("invalid_token");
            }
            else if (path == "/v2/user/profile")
            {
                body = new Dictionary<string, object> { { "id", user["id"] }, { "username", user["username"] }, { "email", user["email"] } };
            }
            else
            {
                body = new Dictionary<string, object> { { "streamKey", user["streamKey"] } };
            }
        }
        else
        {
            status = 404;
            body = Error("not_found");
        }

        Console.WriteLine("{0} {1} -> {2}", request.HttpMethod, path, status);
        byte[] bytes = Encoding.UTF8.GetBytes(json.Serialize(body));
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    object Token(System.Collections.Specialized.NameValueCollection form, string auth, ref int status)
    {
        // Only the "Basic " prefix is checked, so any client id and secret pass for a code
        // exchange, whereas the real token endpoint rejects credentials that do not belong to a
        // registered client.
        if (!auth.StartsWith("Basic "))
        {
            status = 401;
            return Error("invalid_client");
        }

        Dictionary<string, object> user = null;
        string grantType = form["grant_type"];
        if (grantType == "authorization_code")
        {
            // A code is looked up but never used up, so one code can be exchanged any number of
            // times, unlike OAuth authorization codes, which work only once.
            user = users.Find(u => (string)u["code"] == form["code"]);
        }
        else if (grantType == "refresh_token")
        {
            Grant grant;
            string refreshToken = form["refresh_token"] ?? "";
            if (refreshTokens.TryGetValue(refreshToken, out grant))
            {
                if (grant.ClientAuth != auth)
                {
                    status = 401;
                    return Error("invalid_client");
                }
                refreshTokens.Remove(refreshToken);
                user = grant.User;
            }
        }
        else
        {
            status = 400;
            return Error("unsupported_grant_type");
        }

        if (user == null)
        {
            status = 400;
            return Error("invalid_grant");
        }

        string access = NewToken(), refresh = NewToken();
        // Access tokens stay valid until the process ends, because the expiry sent below is never
        // checked, whereas the real service rejects a token once it has expired.
        accessTokens[access] = user;
        refreshTokens[refresh] = new Grant { User = user, ClientAuth = auth };
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        return new Dictionary<string, object>
        {
            { "access_token", access }, { "refresh_token", refresh }, { "token_type", "Bearer" },
            { "expires_in", 3600 }, { "accessTokenExpiresEpoch", now + 3600 }, { "refreshTokenExpiresEpoch", now + 31536000 }
        };
    }

    static Dictionary<string, object> Error(string code)
    {
        return new Dictionary<string, object> { { "error", code } };
    }

    static string NewToken()
    {
        return Guid.NewGuid().ToString("N");
    }

    static void Main(string[] args)
    {
        string dataFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.json");
        var server = new RestreamServer(dataFile, args.Length > 1 ? int.Parse(args[1]) : 8402);
        server.Start();
        Console.WriteLine("Listening on " + server.BaseUrl);
        Thread.Sleep(Timeout.Infinite);
    }
}
