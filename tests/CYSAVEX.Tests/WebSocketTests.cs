/*
 * Tests WebSocketToClient, the static client for the notifier. The SendType of each message it
 * hands to its callback is collected in a blocking queue, so the tests can wait for messages or
 * prove that none came. A second connection with the same user id must send LoginOut to the first.
 * A server going away must give NetError, while a deliberate close gives nothing.
 */
using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Threading;
using CYSAVEX.ServerStub;
using SocketModel;
using SocketSDK;
using Xunit;

namespace CYSAVEX.Tests
{
    [Collection("server")]
    public class WebSocketTests
    {
        private readonly ServerFixture server;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts with an empty queue.
        /// </summary>
        private readonly BlockingCollection<SendType> received = new BlockingCollection<SendType>();

        public WebSocketTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Waits up to 10 seconds for a message and fails with a clear message if none comes.
        /// </summary>
        private SendType Next()
        {
            SendType next;
            Assert.True(received.TryTake(out next, 10000), "no message came");
            return next;
        }

        /// <summary>
        /// The same user signing in on another client: the first one is told LoginOut.
        /// </summary>
        [Fact]
        public void ASecondConnectionOfTheUserSendsLoginOutToTheFirst()
        {
            WebSocketToClient.InitWebsocket("127.0.0.1", server.Host.Notifier.Port.ToString(), "u-ws", m => received.Add(m.SendMsgType), "");
            using (var other = new ClientWebSocket())
            using (var stranger = new ClientWebSocket())
            {
                // A connection under another user id must not disturb u-ws, so nothing may arrive
                // within 500 ms.
                stranger.ConnectAsync(new Uri("ws://127.0.0.1:" + server.Host.Notifier.Port + "/?userid=u-other"), CancellationToken.None).Wait();
                Assert.False(received.TryTake(out _, 500));
                other.ConnectAsync(new Uri("ws://127.0.0.1:" + server.Host.Notifier.Port + "/?userid=u-ws"), CancellationToken.None).Wait();

                Assert.Equal(SendType.LoginOut, Next());
                // Exactly one LoginOut comes, with nothing after it within a second.
                Assert.False(received.TryTake(out _, 1000));
            }
            WebSocketToClient.CloseConnection();
        }

        [Fact]
        public void ADroppedConnectionGivesNetErrorAndAClosedOneNothing()
        {
            // A separate Notifier on a free port is used, so stopping it leaves the shared
            // notifier running.
            var notifier = new Notifier(ServerFixture.FreePort());
            WebSocketToClient.InitWebsocket("127.0.0.1", notifier.Port.ToString(), "u-drop", m => received.Add(m.SendMsgType), "");

            notifier.Stop();

            Assert.Equal(SendType.NetError, Next());
            // The client reconnects to the shared notifier and then closes on purpose. That close
            // must not produce a NetError within a second.
            WebSocketToClient.InitWebsocket("127.0.0.1", server.Host.Notifier.Port.ToString(), "u-drop", m => received.Add(m.SendMsgType), "");
            WebSocketToClient.CloseConnection();
            Assert.False(received.TryTake(out _, 1000));
        }
    }
}
