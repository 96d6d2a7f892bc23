// Part of the server stand-in (see ServerHost.cs): stands in for the chat message server that
// the TCP message SDK (CYSAVEX.TCPNetty.SDK) connects to. One JSON object a line. It keeps the
// registered ids and the bound pairs, delivers a message to its receiver with the sender's id,
// tells the bound side when an id quits or its connection drops, answers the online list, and
// every heartbeat interval sends each registered id a heartbeat check (NotifyType 15); an id
// that has not answered (NotifyType 16) for three intervals is dropped.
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
    public class MessageRouter
    {
        public const string HeartbeatId = "__heartbeat__";
        private const int ApiCheckHeartbeat = 15;

        private class Connection
        {
            public TcpClient Client;
            public StreamWriter Writer;
            public string Uid;
            public DateTime LastAnswer = DateTime.Now;
        }

        public readonly int Port;
        private readonly TcpListener listener;
        private readonly Timer heartbeat;
        private readonly int heartbeatSeconds;
        private readonly object lockObj = new object();
        private readonly Dictionary<string, Connection> registered = new Dictionary<string, Connection>();
        private readonly HashSet<Tuple<string, string>> bindings = new HashSet<Tuple<string, string>>();

        public MessageRouter(int port, int heartbeatSeconds)
        {
            Port = port;
            this.heartbeatSeconds = heartbeatSeconds;
            listener = new TcpListener(IPAddress.Loopback, port);
            ServerHost.Serve(listener, Serve);
            heartbeat = new Timer(_ => CheckHeartbeat(), null, heartbeatSeconds * 1000, heartbeatSeconds * 1000);
        }

        public bool IsOnline(string uid)
        {
            lock (lockObj) return registered.ContainsKey(uid);
        }

        public void Stop()
        {
            heartbeat.Dispose();
            listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            var stream = client.GetStream();
            var conn = new Connection { Client = client, Writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true } };
            Read(conn, new StreamReader(stream, Encoding.UTF8));
        }

        private void Read(Connection conn, StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var frame = JObject.Parse(line);
                    string uid = (string)frame["Uid"];
                    JToken result = "ok";
                    lock (lockObj)
                    {
                        switch ((string)frame["Cmd"])
                        {
                            case "Register":
                                if (conn.Uid != null && conn.Uid != uid) Unregister(conn.Uid, conn);
                                conn.Uid = uid;
                                conn.LastAnswer = DateTime.Now;
                                registered[uid] = conn;
                                break;
                            case "Bind":
                                bindings.Add(Tuple.Create(uid, (string)frame["Other"]));
                                break;
                            case "Quit":
                                Unregister(uid, conn);
                                break;
                            case "OnlineList":
                                result = new JArray(registered.Keys.ToArray());
                                break;
                            case "Send":
                                Connection target;
                                if (uid == HeartbeatId)
                                    conn.LastAnswer = DateTime.Now;
                                else if (conn.Uid != null && registered.TryGetValue(uid, out target))
                                    Push(target, new JObject { ["Cmd"] = "Notification", ["Sender"] = conn.Uid, ["Content"] = frame["Content"] });
                                break;
                        }
                    }
                    if (frame["Seq"] != null)
                        Push(conn, new JObject { ["Seq"] = frame["Seq"], ["Result"] = result });
                }
            }
            catch
            {
            }
            lock (lockObj)
            {
                if (conn.Uid != null) Unregister(conn.Uid, conn);
            }
            conn.Client.Close();
        }

        /// <summary>
        /// Removes an id registered by this connection and tells its bound side.
        /// </summary>
        private void Unregister(string uid, Connection conn)
        {
            Connection current;
            if (!registered.TryGetValue(uid, out current) || current != conn) return;
            registered.Remove(uid);
            conn.Uid = null;
            foreach (var pair in bindings.Where(p => p.Item1 == uid || p.Item2 == uid).ToList())
            {
                bindings.Remove(pair);
                Connection other;
                if (registered.TryGetValue(pair.Item1 == uid ? pair.Item2 : pair.Item1, out other))
                    Push(other, new JObject { ["Cmd"] = "Quit", ["Sender"] = uid });
            }
        }

        private void CheckHeartbeat()
        {
            lock (lockObj)
            {
                foreach (var conn in registered.Values.ToList())
                {
                    if ((DateTime.Now - conn.LastAnswer).TotalSeconds > heartbeatSeconds * 3)
                    {
                        Unregister(conn.Uid, conn);
                        conn.Client.Close();
                        continue;
                    }
                    var check = new JObject { ["Sender"] = HeartbeatId, ["Receiver"] = conn.Uid, ["NotifyType"] = ApiCheckHeartbeat };
                    Push(conn, new JObject { ["Cmd"] = "Notification", ["Sender"] = HeartbeatId, ["Content"] = check.ToString(Formatting.None) });
                }
            }
        }

        private static void Push(Connection conn, JObject frame)
        {
            try
            {
                lock (conn) conn.Writer.WriteLine(frame.ToString(Formatting.None));
            }
            catch
            {
            }
        }
    }
}
