/*
 * Drives the customer service flow end to end. CustomerEvents creates the customer SDK and records
 * its events in order. An AgentPeer connected to the fixture's router plays the agent, and
 * agent-side HTTP calls go through ServerFixture.AsAgent with an agent token. Next takes the very
 * next event and WaitFor skips ahead to a named one, so the tests assert both the order of events
 * and their contents. An agent must be online before the request, or the server answers with no
 * seats.
 */
using System;
using System.Linq;
using System.Threading;
using CYSAVEX.BLL;
using CYSAVEX.MelvoTor;
using CYSAVEX.MelvoTor.Helper;
using CYSAVEX.MelvoTor.HttpRequest;
using CYSAVEX.MelvoTor.Model;
using CYSAVEX.MelvoTor.Model.GY;
using CYSAVEX.MelvoTor.Model.Msg;
using Xunit;

namespace CYSAVEX.Tests
{
    [Collection("server")]
    public class ServiceFlowTests
    {
        /// <summary>
        /// The fixture is kept for the router port that every AgentPeer and the message module
        /// connect to.
        /// </summary>
        private readonly ServerFixture server;

        public ServiceFlowTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Request, queue, the agent takes the customer and accepts, chat both ways, the agent
        /// hangs up.
        /// </summary>
        [Fact]
        public void AServiceGoesFromQueueToChatToDisconnect()
        {
            ServerFixture.SignIn("wx-zhang");
            // The agent is created before the customer asks for service, so a seat is available.
            using (var agent = new AgentPeer("a-mei", server.Host.Router.Port))
            {
                var events = new CustomerEvents();
                var sdk = events.Request("u-zhang");
                // Next is used rather than WaitFor so that the test fails if any event comes
                // between creation and queuing.
                Assert.Equal("ServiceRequestCreateSucc", events.Next().Name);
                Assert.Equal("ServiceRequestQueuing", events.Next().Name);
                // While a request is live, ServiceRequest holds the customer's id. It is null
                // again after a disconnect or a cancel.
                Assert.Equal("u-zhang", sdk.ServiceRequest);

                // Balances are read just before and just after the reception call, so any change
                // is caused by the agent taking the customer.
                var balances = new AccountBiz().GetUserBalanceList("u-zhang").Result;
                var reception = ServerFixture.AsAgent("agent-token-mei", QueueApi.ServiceReceptionApi);
                var charged = new AccountBiz().GetUserBalanceList("u-zhang").Result;
                // The agent binds to the customer before sending the accept notice. The customer
                // then sees Connected with the agent as sender.
                agent.Bind("u-zhang");
                agent.Send("u-zhang", NotifyMsgType.ChatAcceptRequest);
                Assert.Equal("a-mei", events.WaitFor("ServiceRequestConnected").Sender);

                sdk.SendChatMessage("打印机连不上了");
                agent.Send("u-zhang", NotifyMsgType.ChatMsg, "请重启打印机");
                // The agent's reply arrives as a chat event whose arguments are cast to
                // MyChatMessageEventArgs to read the text and the sender.
                var received = (MyChatMessageEventArgs)events.WaitFor("ChatMessageReceived").Args;

                Assert.Equal("u-zhang", reception.Result.UserInfo.Id);
                Assert.True(reception.Result.ExpenseResult);
                // Taking the customer uses one count of the first balance entry, for example from
                // 3 to 2, and leaves the second entry unchanged.
                Assert.Equal(balances[0].Count - 1, charged[0].Count);
                Assert.Equal(balances[1].Count, charged[1].Count);
                // The agent reads back the customer's plain text. The raw content on the wire
                // differs from it, so the text is not sent as written.
                Assert.Equal("打印机连不上了", agent.Next(NotifyMsgType.ChatMsg).SendJsonContent);
                Assert.NotEqual("打印机连不上了", agent.Wire.First(m => m.NotifyType == NotifyMsgType.ChatMsg).SendJsonContent);
                Assert.Equal("请重启打印机", received.Message);
                Assert.Equal("a-mei", received.Sender);

                // Disposing the agent before the using block ends stands for the agent hanging up.
                // The customer must see Disconnected and lose its ServiceRequest.
                agent.Dispose();
                events.WaitFor("ServiceRequestDisconnected");
                Assert.Null(sdk.ServiceRequest);
            }
        }

        [Fact]
        public void ATransferHandsTheCustomerToTheOtherAgent()
        {
            ServerFixture.SignIn("wx-zhang");
            using (var mei = new AgentPeer("a-mei", server.Host.Router.Port))
            using (var qiang = new AgentPeer("a-qiang", server.Host.Router.Port))
            {
                var events = new CustomerEvents();
                // Connect runs the whole path of request, reception and accept with mei, which
                // leaves the customer in a live chat.
                var sdk = events.Connect(mei, "u-zhang", "agent-token-mei");

                // Mei moves the customer to qiang's seat over HTTP and then tells the customer.
                // Qiang must take the customer by reception and accept before the customer sees
                // Connected from qiang.
                var moved = ServerFixture.AsAgent("agent-token-mei", () => QueueApi.TransToAgent(new TransferAgentReq { ClientUserId = "u-zhang", SeatId = "a-qiang" }));
                mei.Send("u-zhang", NotifyMsgType.ServiceTransfer);
                events.WaitFor("ServiceRequestTransfer");
                var taken = ServerFixture.AsAgent("agent-token-qiang", QueueApi.ServiceReceptionApi);
                qiang.Bind("u-zhang");
                qiang.Send("u-zhang", NotifyMsgType.ChatAcceptRequest);

                Assert.True(moved.Result);
                Assert.Equal("u-zhang", taken.Result.UserInfo.Id);
                Assert.Equal("a-qiang", events.WaitFor("ServiceRequestConnected").Sender);
                // Hangup ends the session with qiang, so no chat is left open for the next test.
                events.Hangup(qiang, "u-zhang");
            }
        }

        [Fact]
        public void CancelWhileQueuingLeavesTheQueue()
        {
            ServerFixture.SignIn("wx-wang");
            using (new AgentPeer("a-mei", server.Host.Router.Port))
            {
                var events = new CustomerEvents();
                var sdk = events.Request("u-wang");
                events.WaitFor("ServiceRequestQueuing");

                sdk.CancelServiceQueuing();

                events.WaitFor("ServiceRequestCancelled");
                Assert.Null(sdk.ServiceRequest);
                // Polls up to 50 times, 100 ms apart (about 5 s), until the queue count drops to
                // 0. It stops early if the user info call fails. The assertion after the loop
                // gives the final verdict.
                for (int i = 0; i < 50 && new AccountBiz().GetUserOrEnInfo().Success && QueueApi.CustomerQueryQueueNumber().Result > 0; i++)
                    Thread.Sleep(100);
                Assert.Equal(0, QueueApi.CustomerQueryQueueNumber().Result);
            }
        }

        [Fact]
        public void AUserWithoutTrialUsesOrBalanceIsRefused()
        {
            // This account has neither trial uses nor balance. Creating the request fails even
            // though an agent is online, and the legality check agrees.
            ServerFixture.SignIn("wx-li");
            using (new AgentPeer("a-mei", server.Host.Router.Port))
            {
                var events = new CustomerEvents();
                events.Request("u-li");

                Assert.Equal("ServiceRequestCreateFailed", events.Next().Name);
                Assert.False(ServiceApi.AuthRequestLegal("u-li").Result);
            }
        }

        [Fact]
        public void NoAgentOnlineGivesNoSeats()
        {
            // No AgentPeer is created here, so the request finds no seat.
            ServerFixture.SignIn("wx-zhang");
            var events = new CustomerEvents();

            events.Request("u-zhang");

            Assert.Equal("ServiceRequestNoSeats", events.Next().Name);
        }

        /// <summary>
        /// The voice requests of both sides and their answers, as messages between them.
        /// </summary>
        [Fact]
        public void PhoneRequestsAndAnswersGoBetweenCustomerAndAgent()
        {
            ServerFixture.SignIn("wx-zhang");
            using (var agent = new AgentPeer("a-mei", server.Host.Router.Port))
            {
                var events = new CustomerEvents();
                var sdk = events.Connect(agent, "u-zhang", "agent-token-mei");

                // Phone support is tested in both directions. The customer's request reaches the
                // agent and the agent's accept connects it. Then the agent's own request reaches
                // the customer, whose refusal and later close reach the agent as reject and
                // hang-up notices.
                sdk.RequestPhoneSupport("13800000001");
                var request = agent.Next(NotifyMsgType.PhoneRequest);
                agent.Send("u-zhang", NotifyMsgType.PhoneAcceptRequest);
                events.WaitFor("PhoneSupportConnected");
                agent.Send("u-zhang", NotifyMsgType.PhoneRequest);
                events.WaitFor("PhoneSupportRequested");
                sdk.ResponsePhoneSupport(false, "13800000001");
                agent.Next(NotifyMsgType.PhoneRejectRequest);
                sdk.ClosePhoneSupport();
                agent.Next(NotifyMsgType.HangupPhoneRequest);

                // The customer's request carries the phone number it gave.
                Assert.Contains("13800000001", request.SendJsonContent);
                events.Hangup(agent, "u-zhang");
            }
        }

        [Fact]
        public void LoginNeedsAUserNameAndLogoutEndsIt()
        {
            // This test uses only the event stream and parameters of CustomerEvents, and logs in
            // through the SDK without any server sign-in.
            var events = new CustomerEvents();
            string msg;
            var sdk = GyCustomerSDK.CreateCustSDK();
            sdk.CreateSDK(events.Param, out msg);

            // A name made only of a space counts as no user name and fails.
            sdk.CustLogin(" ");
            Assert.Equal("UserLogindFailed", events.Next().Name);
            sdk.CustLogin("张三");
            Assert.Equal("UserLoggedIn", events.Next().Name);
            Assert.True(sdk.IsLoggedIn);
            Assert.Equal("张三", sdk.UserName);
            sdk.CustLogout();
            Assert.Equal("UserLoggedOut", events.Next().Name);
            Assert.False(sdk.IsLoggedIn);
        }

        /// <summary>
        /// The router drops an id that leaves three heartbeat checks unanswered; the message module
        /// answers them itself, and none reaches its listener.
        /// </summary>
        [Fact]
        public void HeartbeatChecksAreAnsweredAndNeverReachTheListener()
        {
            // The counter is changed with Interlocked so that a count from a callback thread is
            // not lost.
            int notifications = 0;
            MsgSdkHelper.InitMsgService(new Mibenia_MsgParam
            {
                MsgHost = "127.0.0.1",
                MsgPort = server.Host.Router.Port,
                ES_MSG_NOTIFICATION = (sender, args) => Interlocked.Increment(ref notifications),
                ES_MSG_QUIT = (sender, args) => { }
            });
            Assert.True(MsgSdkHelper.Register("heartbeat-user"));

            // The wait must span the router's heartbeat checks. Without answers the id would be
            // offline afterwards, and any check passed on to the listener would raise the counter.
            Thread.Sleep(4500);

            Assert.True(server.Host.Router.IsOnline("heartbeat-user"));
            Assert.Equal(0, notifications);
            // Quit stops the message service started here before other tests use the router.
            MsgSdkHelper.Quit();
        }
    }
}
