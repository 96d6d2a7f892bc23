// Stand-in for the CYSAVEX cloud server, which this code base does not hold: the HTTP API that
// the BLL and MelvoTor post to (<controller>/<action>, JSON in, ApiResult JSON out), the WeChat
// sign-in page, the renew page (a billing service: it shows the order and always answers
// unpaid), the file storage, the chat message router (MessageRouter) and the websocket notifier
// (Notifier). It listens on loopback only and keeps its state in memory, seeded from data.json
// and robot.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CYSAVEX.ServerStub
{
    public class Program
    {
        /// <summary>
        /// CYSAVEX.ServerStub.exe httpPort routerPort websocketPort [heartbeatSeconds]
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: CYSAVEX.ServerStub.exe httpPort routerPort websocketPort [heartbeatSeconds]");
                return;
            }
            var host = ServerHost.Start(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]),
                AppDomain.CurrentDomain.BaseDirectory, args.Length > 3 ? int.Parse(args[3]) : 30);
            Console.WriteLine("CYSAVEX server stand-in: http://127.0.0.1:{0}/ router {1} websocket {2}", host.HttpPort, args[1], args[2]);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// A refused request: answered as Success false with this message.
    /// </summary>
    public class StubError : Exception
    {
        public StubError(string message) : base(message) { }
    }

    public class ApiRequest
    {
        public JToken Body;
        public JObject User;
        public JObject Agent;
        public HttpListenerResponse Response;

        public string Param { get { return Str(Body, "Param"); } }

        public string Str(string name) { return Str(Body, name); }

        public static string Str(JToken token, string name)
        {
            var value = token is JObject ? token[name] : null;
            return value == null || value.Type == JTokenType.Null ? null : value.ToString();
        }

        public JObject NeedUser()
        {
            if (User == null) throw new StubError("用户未登录");
            return User;
        }

        public JObject NeedAgent()
        {
            if (Agent == null) throw new StubError("坐席未登录");
            return Agent;
        }
    }

    public partial class ServerHost
    {
        public JObject Data;
        public int HttpPort;
        public MessageRouter Router;
        public Notifier Notifier;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Func<ApiRequest, object>> actions = new Dictionary<string, Func<ApiRequest, object>>();
        private readonly Dictionary<string, JObject> tokens = new Dictionary<string, JObject>();
        private readonly Random random = new Random();

        public string BaseUrl { get { return "http://127.0.0.1:" + HttpPort; } }

        public static ServerHost Start(int httpPort, int routerPort, int websocketPort, string dataDir, int heartbeatSeconds)
        {
            var host = new ServerHost();
            host.Data = JObject.Parse(File.ReadAllText(Path.Combine(dataDir, "data.json"), Encoding.UTF8));
            host.Data["Knowledge"] = JArray.Parse(File.ReadAllText(Path.Combine(dataDir, "robot.json"), Encoding.UTF8));
            host.HttpPort = httpPort;
            host.Router = new MessageRouter(routerPort, heartbeatSeconds);
            host.Notifier = new Notifier(websocketPort);
            host.Seed();
            host.RegisterActions();
            host.listener.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            host.listener.Start();
            new Thread(host.Listen) { IsBackground = true }.Start();
            return host;
        }

        public void Stop()
        {
            listener.Stop();
            Router.Stop();
            Notifier.Stop();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath.Trim('/');
                if (context.Request.HttpMethod != "POST" || path.StartsWith("oss/"))
                {
                    HandlePage(context, path);
                    return;
                }
                Func<ApiRequest, object> action;
                if (!actions.TryGetValue(path, out action))
                {
                    Reply(response, 404, "text/plain", "no such action: " + path);
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var request = new ApiRequest { Body = string.IsNullOrWhiteSpace(body) ? JValue.CreateNull() : JToken.Parse(body), Response = response };
                JObject ret;
                try
                {
                    lock (Data)
                    {
                        JObject caller;
                        string token = context.Request.Headers["Token"];
                        if (token != null && tokens.TryGetValue(token, out caller))
                        {
                            request.User = caller["AgentId"] == null ? caller : null;
                            request.Agent = caller["AgentId"] != null ? caller : null;
                        }
                        else if (!path.StartsWith("Login/"))
                            throw new StubError("未登录或登录已失效");
                        var result = action(request);
                        ret = new JObject { ["Success"] = true, ["Message"] = "", ["RetMsg"] = "", ["Result"] = result == null ? null : JToken.FromObject(result) };
                    }
                }
                catch (StubError ex)
                {
                    ret = new JObject { ["Success"] = false, ["Message"] = ex.Message, ["RetMsg"] = ex.Message };
                }
                Reply(response, 200, "application/json", ret.ToString(Formatting.None));
            }
            catch (Exception ex)
            {
                try { Reply(response, 500, "text/plain", ex.ToString()); }
                catch { }
            }
        }

        private static void Reply(HttpListenerResponse response, int status, string contentType, string text)
        {
            Reply(response, status, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        private static void Reply(HttpListenerResponse response, int status, string contentType, byte[] data)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.OutputStream.Close();
        }

        /// <summary>
        /// Starts the listener and serves each client that connects on a thread of its own.
        /// </summary>
        public static void Serve(TcpListener listener, Action<TcpClient> serve)
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch { return; }
                    new Thread(() => serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        #region data helpers
        private JArray List(string name)
        {
            return (JArray)Data[name];
        }

        private IEnumerable<JObject> Items(string name)
        {
            return List(name).Cast<JObject>();
        }

        private JObject Find(string list, string key, string value)
        {
            return value == null ? null : Items(list).FirstOrDefault(p => ApiRequest.Str(p, key) == value);
        }

        private static JObject Need(JObject item, string message)
        {
            if (item == null) throw new StubError(message);
            return item;
        }

        private string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        private string NewToken(JObject caller)
        {
            string token = NewId();
            tokens[token] = caller;
            return token;
        }
        #endregion
    }
}
