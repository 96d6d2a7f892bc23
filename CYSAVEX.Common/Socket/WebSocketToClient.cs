/*
 * Keeps one process-wide websocket to the notification service and turns its JSON frames into
 * SendMessage callbacks. InitWebsocket closes any earlier connection, connects synchronously,
 * stores the socket and its cancellation source in the static fields and runs Receive on a
 * long-running task. Receive joins partial reads into whole messages, deserializes each one and
 * calls back. When Receive stops for any reason other than LoginOut or a cancelled token, it
 * reports NetError. CloseConnection cancels before closing, so the receive failure it causes
 * raises no NetError.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYSAVEX.Common;
using SocketModel;

namespace SocketModel
{
    /// <summary>
    /// 服务端通知类型
    /// </summary>
    public enum SendType
    {
        /// <summary>
        /// 与通知服务的连接断开
        /// </summary>
        NetError,

        /// <summary>
        /// 账号在别处登录
        /// </summary>
        LoginOut
    }

    /// <summary>
    /// 服务端通知
    /// </summary>
    public class SendMessage
    {
        public SendType SendMsgType { get; set; }

        public string Message { get; set; }
    }
}

namespace SocketSDK
{
    /// <summary>
    /// 与通知服务的websocket连接（ws://host:port/path?userid=...），一个进程一个；
    /// 收到的通知交给回调，连接意外断开时回调NetError
    /// </summary>
    public static class WebSocketToClient
    {
        private static ClientWebSocket socket;
        private static CancellationTokenSource cancel;

        public static void InitWebsocket(string host, string port, string userId, Action<SendMessage> callback, string path)
        {
            CloseConnection();
            var ws = new ClientWebSocket();
            var cts = new CancellationTokenSource();
            // Wait blocks until the handshake ends; a failed connect throws to the caller, and
            // socket stays null from the close above.
            ws.ConnectAsync(new Uri(string.Format("ws://{0}:{1}/{2}?userid={3}", host, port, path, Uri.EscapeDataString(userId))), cts.Token).Wait();
            socket = ws;
            cancel = cts;
            // The loop gets the local ws and cts rather than the fields, so a later InitWebsocket
            // that replaces the fields cannot redirect it.
            Task.Factory.StartNew(() => Receive(ws, cts, callback), TaskCreationOptions.LongRunning);
        }

        public static void CloseConnection()
        {
            var ws = socket;
            var cts = cancel;
            // The field is cleared before any waiting, so a repeated call finds null and returns
            // at once.
            socket = null;
            if (ws == null)
                return;
            cts.Cancel();
            // The close handshake gets at most 3000 ms and any error is swallowed, so Dispose
            // always runs.
            try { ws.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).Wait(3000); }
            catch { }
            ws.Dispose();
        }

        private static void Receive(ClientWebSocket ws, CancellationTokenSource cts, Action<SendMessage> callback)
        {
            var buffer = new byte[4096];
            var text = new StringBuilder();
            try
            {
                while (true)
                {
                    var result = ws.ReceiveAsync(new ArraySegment<byte>(buffer), cts.Token).Result;
                    if (result.MessageType == WebSocketMessageType.Close)
                        break;
                    text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
                    // A message longer than the 4096-byte buffer arrives over several reads; text
                    // collects them until EndOfMessage and is cleared after each message.
                    if (!result.EndOfMessage)
                        continue;
                    var message = CommonTools.DeserializeJsonToObject<SendMessage>(text.ToString());
                    text.Clear();
                    callback(message);
                    // 账号在别处登录后，服务端随即关闭连接，不再作为网络异常通知
                    if (message.SendMsgType == SendType.LoginOut)
                        return;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "通知服务连接异常");
            }
            if (!cts.IsCancellationRequested)
                callback(new SendMessage { SendMsgType = SendType.NetError });
        }
    }
}
