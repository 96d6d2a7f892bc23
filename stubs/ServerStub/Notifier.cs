// Part of the server stand-in (see ServerHost.cs): stands in for the websocket notifier that the
// client keeps open while it runs (ws://host:port/?userid=...). When a user's new connection
// opens, every earlier connection of the same user is told {"SendMsgType":"LoginOut"} and
// closed. Pings are answered; text from the client is ignored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace CYSAVEX.ServerStub
{
    public class Notifier
    {
        public readonly int Port;
        private readonly TcpListener listener;
        private readonly object lockObj = new object();
        private readonly List<KeyValuePair<string, TcpClient>> connections = new List<KeyValuePair<string, TcpClient>>();

        public Notifier(int port)
        {
            Port = port;
            listener = new TcpListener(IPAddress.Loopback, port);
            ServerHost.Serve(listener, Serve);
        }

        /// <summary>
        /// Stops listening and drops every open connection.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
            lock (lockObj)
            {
                foreach (var conn in connections)
                    conn.Value.Close();
                connections.Clear();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                string request = ReadHeaders(stream);
                string path = request.Split(' ')[1];
                string userId = HttpUtility.ParseQueryString(path.Contains("?") ? path.Substring(path.IndexOf('?')) : "")["userid"];
                string key = request.Split(new[] { "\r\n" }, StringSplitOptions.None)
                    .Where(l => l.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))
                    .Select(l => l.Substring(l.IndexOf(':') + 1).Trim()).FirstOrDefault();
                // Only the userid and the Sec-WebSocket-Key are checked. The Upgrade, Connection
                // and Sec-WebSocket-Version headers are not looked at, whereas under the websocket
                // protocol a server answers 400 to a handshake that lacks them.
                if (string.IsNullOrWhiteSpace(userId) || key == null)
                {
                    Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\n\r\n"));
                    client.Close();
                    return;
                }
                string accept;
                using (var sha = SHA1.Create())
                    accept = Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n"));
                lock (lockObj)
                {
                    foreach (var earlier in connections.Where(c => c.Key == userId).ToList())
                    {
                        try { Write(earlier.Value.GetStream(), Frame(1, Encoding.UTF8.GetBytes("{\"SendMsgType\":\"LoginOut\"}"))); }
                        catch { }
                        earlier.Value.Close();
                        connections.Remove(earlier);
                    }
                    connections.Add(new KeyValuePair<string, TcpClient>(userId, client));
                }
                while (true)
                {
                    int opcode = stream.ReadByte() & 0x0F;
                    byte[] payload = ReadPayload(stream);
                    // A close frame ends the loop, and the socket is then closed without sending a
                    // close frame back. This differs from the websocket protocol, under which an
                    // endpoint that receives a close frame answers with a close frame of its own.
                    if (opcode == 8)
                        break;
                    if (opcode == 9)
                        lock (lockObj) Write(stream, Frame(10, payload));
                }
            }
            catch
            {
            }
            lock (lockObj) connections.RemoveAll(c => c.Value == client);
            client.Close();
        }

        private static string ReadHeaders(Stream stream)
        {
            var text = new StringBuilder();
            while (!text.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) throw new EndOfStreamException();
                text.Append((char)b);
            }
            return text.ToString();
        }

        /// <summary>
        /// Reads a client frame's length, mask and payload (client frames are always masked).
        /// </summary>
        private static byte[] ReadPayload(Stream stream)
        {
            int second = stream.ReadByte();
            if (second < 0) throw new EndOfStreamException();
            long length = second & 0x7F;
            if (length >= 126)
            {
                byte[] ext = ReadExactly(stream, length == 126 ? 2 : 8);
                length = 0;
                foreach (byte b in ext) length = (length << 8) | b;
            }
            // An unmasked client frame is read with an all-zero mask and accepted. Under the
            // websocket protocol, a server closes the connection when a client frame arrives
            // unmasked.
            byte[] mask = (second & 0x80) != 0 ? ReadExactly(stream, 4) : new byte[4];
            byte[] payload = ReadExactly(stream, (int)length);
            for (int i = 0; i < payload.Length; i++) payload[i] ^= mask[i % 4];
            return payload;
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(data, read, count - read)) <= 0) throw new EndOfStreamException();
            return data;
        }

        private static byte[] Frame(int opcode, byte[] payload)
        {
            var frame = new MemoryStream();
            frame.WriteByte((byte)(0x80 | opcode));
            if (payload.Length < 126)
                frame.WriteByte((byte)payload.Length);
            else
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            frame.Write(payload, 0, payload.Length);
            return frame.ToArray();
        }

        private static void Write(Stream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }
    }
}
