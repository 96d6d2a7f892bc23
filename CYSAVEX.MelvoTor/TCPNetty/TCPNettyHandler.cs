/*
 * Talks to a message server over TCP, one JSON object per line. Every call writes through Write,
 * which opens the connection lazily under connectLock and starts ReadLoop for it. Request tags the
 * frame with a fresh Seq, parks a TaskCompletion in pending and blocks until the matching reply
 * arrives. ReadLoop routes replies by Seq and queues server pushes onto callbacks; the
 * constructor's background thread runs these in order. On disconnect, ReadLoop clears client so
 * the next call reconnects, releases all waiters and reports the registered user as quit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CYSAVEX.TCPNetty.SDK
{
    /// <summary>
    /// 消息服务通信句柄
    /// </summary>
    public interface ITCPNettyHandler
    {
        /// <summary>
        /// 收到通知（发送人，内容）
        /// </summary>
        Action<string, string> OnNotification { get; set; }

        /// <summary>
        /// 绑定的一方下线，或本连接断开（下线的用户）
        /// </summary>
        Action<string> OnQuit { get; set; }

        /// <summary>
        /// 注册用户；失败时返回的文本含"tcp error"
        /// </summary>
        string Register(string uid);

        void Bind(string uid, string otherUid);

        void Quit(string uid);

        /// <summary>
        /// 发送给指定用户
        /// </summary>
        void SendMessage(string uid, string json);

        IList<string> OnlineList();
    }

    public static class TCPNettyFactory
    {
        public static ITCPNettyHandler CreateNettyHandler(string host, int port)
        {
            return new TCPNettyHandler(host, port);
        }
    }

    /// <summary>
    /// 与消息服务器的TCP连接：每帧一行JSON。请求带Seq并等待同Seq的应答；
    /// 服务器推送的通知按到达顺序在单独线程上回调。
    /// </summary>
    internal sealed class TCPNettyHandler : ITCPNettyHandler
    {
        private const int TimeoutMs = 10000;
        private readonly string host;
        private readonly int port;
        private readonly object connectLock = new object();
        private readonly ConcurrentDictionary<int, TaskCompletion> pending = new ConcurrentDictionary<int, TaskCompletion>();
        private readonly BlockingCollection<Action> callbacks = new BlockingCollection<Action>();
        private TcpClient client;
        private StreamWriter writer;
        private int seq;
        /// <summary>
        /// Set by a successful Register and cleared by Quit for the same uid; ReadLoop reports this
        /// uid through OnQuit when the connection drops.
        /// </summary>
        private string registeredUid;

        public Action<string, string> OnNotification { get; set; }
        public Action<string> OnQuit { get; set; }

        public TCPNettyHandler(string host, int port)
        {
            this.host = host;
            this.port = port;
            new Thread(() =>
            {
                foreach (var callback in callbacks.GetConsumingEnumerable())
                {
                    // Handler exceptions are swallowed, so one failing handler does not stop the
                    // thread and later callbacks still run.
                    try { callback(); }
                    catch { }
                }
            }) { IsBackground = true }.Start();
        }

        public string Register(string uid)
        {
            string ret = Request(new JObject { ["Cmd"] = "Register", ["Uid"] = uid });
            // Any reply containing "tcp error" counts as failure. Request returns such text on a
            // timeout or an I/O error, so registeredUid then stays as it was.
            if (ret.IndexOf("tcp error") < 0)
                registeredUid = uid;
            return ret;
        }

        public void Bind(string uid, string otherUid)
        {
            Request(new JObject { ["Cmd"] = "Bind", ["Uid"] = uid, ["Other"] = otherUid });
        }

        public void Quit(string uid)
        {
            Request(new JObject { ["Cmd"] = "Quit", ["Uid"] = uid });
            if (uid == registeredUid)
                registeredUid = null;
        }

        public void SendMessage(string uid, string json)
        {
            // Send carries no Seq, so nothing waits for a reply and no error text is returned; a
            // connect or write failure throws to the caller instead.
            Write(new JObject { ["Cmd"] = "Send", ["Uid"] = uid, ["Content"] = json });
        }

        public IList<string> OnlineList()
        {
            // On failure Request returns "tcp error: ..." text, which is not JSON, so the
            // deserialization here throws.
            return JsonConvert.DeserializeObject<List<string>>(Request(new JObject { ["Cmd"] = "OnlineList" }));
        }

        /// <summary>
        /// 发送请求并等待应答；连接或超时失败时返回"tcp error: 原因"
        /// </summary>
        private string Request(JObject frame)
        {
            int id = Interlocked.Increment(ref seq);
            var waiter = new TaskCompletion();
            // The waiter is registered before the frame is written, so a reply that arrives at
            // once still finds it.
            pending[id] = waiter;
            frame["Seq"] = id;
            try
            {
                Write(frame);
                // With no reply within 10000 ms the timeout text is returned. The finally then
                // removes the entry, so ReadLoop ignores a late reply with this Seq.
                if (!waiter.Done.Wait(TimeoutMs))
                    return "tcp error: timeout";
                return waiter.Result;
            }
            catch (Exception ex)
            {
                return "tcp error: " + ex.Message;
            }
            finally
            {
                TaskCompletion removed;
                pending.TryRemove(id, out removed);
            }
        }

        private void Write(JObject frame)
        {
            // Holding connectLock across connecting and writing keeps frames from interleaving on
            // the stream and lets only one thread create the connection.
            lock (connectLock)
            {
                if (client == null)
                {
                    var tcp = new TcpClient(host, port);
                    var stream = tcp.GetStream();
                    writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    client = tcp;
                    new Thread(() => ReadLoop(tcp, reader)) { IsBackground = true }.Start();
                }
                writer.WriteLine(frame.ToString(Formatting.None));
            }
        }

        private void ReadLoop(TcpClient tcp, StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var frame = JObject.Parse(line);
                    string cmd = (string)frame["Cmd"];
                    TaskCompletion waiter;
                    // A frame whose Seq matches a waiting request is a reply. A string Result is
                    // passed on as it is; any other Result is passed as compact JSON text, e.g.
                    // ["a","b"] for OnlineList.
                    if (frame["Seq"] != null && pending.TryGetValue((int)frame["Seq"], out waiter))
                        waiter.Set(frame["Result"].Type == JTokenType.String ? (string)frame["Result"] : frame["Result"].ToString(Formatting.None));
                    else if (cmd == "Notification")
                        callbacks.Add(() => OnNotification?.Invoke((string)frame["Sender"], (string)frame["Content"]));
                    else if (cmd == "Quit")
                        callbacks.Add(() => OnQuit?.Invoke((string)frame["Sender"]));
                }
            }
            catch
            {
            }
            // Clearing client under the same lock makes the next Write open a new connection; the
            // check leaves client alone when it already holds another connection.
            lock (connectLock)
            {
                if (client == tcp)
                    client = null;
            }
            tcp.Close();
            // Waiting requests are released at once with the error text instead of running out
            // their timeout.
            foreach (var waiter in pending.Values)
                waiter.Set("tcp error: connection closed");
            // The uid is copied so the queued callback reports the user that was registered when
            // the connection dropped.
            string lost = registeredUid;
            if (lost != null)
                callbacks.Add(() => OnQuit?.Invoke(lost));
        }

        private sealed class TaskCompletion
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public string Result;

            public void Set(string result)
            {
                Result = result;
                Done.Set();
            }
        }
    }
}
