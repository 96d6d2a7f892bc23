/*
 * Drives remote desktop and voice calls end to end through the fixture's server. AgentPeer plays
 * the agent on the router port and sends and awaits typed notify messages. CustomerEvents connects
 * the customer SDK and waits for its events by name. The remote-desktop login goes through
 * SRC_Slapi, whose id@machine address shows up in the request. The last test places calls through
 * CallSdkHelper and checks the calls the host recorded.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Web;
using CYSAVEX.Common;
using CYSAVEX.MelvoTor;
using CYSAVEX.MelvoTor.Helper;
using CYSAVEX.MelvoTor.Model;
using CYSAVEX.MelvoTor.Model.Call;
using CYSAVEX.MelvoTor.Model.Msg;
using Xunit;

namespace CYSAVEX.Tests
{
    [Collection("server")]
    public class RemoteAndCallTests
    {
        /// <summary>
        /// Kept to reach the host's router port, its editable seed data and the calls it recorded.
        /// </summary>
        private readonly ServerFixture server;

        public RemoteAndCallTests(ServerFixture server)
        {
            this.server = server;
            ServerFixture.SignIn("wx-zhang");
        }

        [Fact]
        public void RemoteRequestsAndAnswersCarryTheDesktopSession()
        {
            // The using block disposes the agent peer even when an assert fails part way through.
            using (var agent = new AgentPeer("a-mei", server.Host.Router.Port))
            {
                var events = new CustomerEvents();
                var sdk = events.Connect(agent, "u-zhang", "agent-token-mei");

                sdk.RequestRDPSupport();
                var request = CommonTools.DeserializeJsonToObject<SendRDModel>(agent.Next(NotifyMsgType.RDPRequest).SendJsonContent);
                // The address arrives URL-encoded, and the session name it carries must be the one
                // the SDK keeps in RDPSessionId.
                Assert.StartsWith("rdp-license-demo@", HttpUtility.UrlDecode(request.RdAddress));
                Assert.Equal(request.ClientSession, sdk.RDPSessionId);
                agent.Send("u-zhang", NotifyMsgType.RDPRejectRequest);
                events.WaitFor("RDPSupportRejected");
                // After the agent rejects, the SDK clears RDPSessionId to an empty string.
                Assert.Equal("", sdk.RDPSessionId);

                // The second round starts from the agent side, and the customer accepts it.
                agent.Send("u-zhang", NotifyMsgType.RDPRequest);
                events.WaitFor("RDPSupportRequested");
                sdk.ResponseRdpSupport(true);
                var accepted = CommonTools.DeserializeJsonToObject<SendRDModel>(agent.Next(NotifyMsgType.RDPAcceptRequest).SendJsonContent);
                Assert.False(string.IsNullOrEmpty(accepted.ClientSession));
                // Accepting makes a new client session, so its name differs from the first
                // request's.
                Assert.NotEqual(request.ClientSession, accepted.ClientSession);
                // The customer then refuses as well; that sends RDPRejectRequest to the agent.
                sdk.ResponseRdpSupport(false);
                agent.Next(NotifyMsgType.RDPRejectRequest);

                agent.Send("u-zhang", NotifyMsgType.RDPDisconnected);
                events.WaitFor("RDPSupportDisconnected");
                // After the agent's disconnect, closing the support sends HangupRdpRequest before
                // the service is hung up.
                sdk.CloseRdpSupport();
                agent.Next(NotifyMsgType.HangupRdpRequest);
                events.Hangup(agent, "u-zhang");
            }
        }

        [Fact]
        public void AFailingRemoteDesktopLoginGivesCreateFailed()
        {
            string key = (string)server.Host.Data["Rdp"]["key"];
            using (var agent = new AgentPeer("a-mei", server.Host.Router.Port))
            {
                var events = new CustomerEvents();
                var sdk = events.Connect(agent, "u-zhang", "agent-token-mei");
                // SRC_Slapi refuses a login with an empty key, so the SDK must report
                // RDPSupportCreateFailed with Data true. The finally block restores the key,
                // because the data is shared by every test in the fixture.
                server.Host.Data["Rdp"]["key"] = "";
                try
                {
                    sdk.RequestRDPSupport();
                    Assert.Equal(true, ((DataEventArgs)events.WaitFor("RDPSupportCreateFailed").Args).Data);
                }
                finally
                {
                    server.Host.Data["Rdp"]["key"] = key;
                }
                events.Hangup(agent, "u-zhang");
            }
        }

        [Fact]
        public void ARemoteRequestBeforeAnAgentAcceptedFails()
        {
            using (new AgentPeer("a-mei", server.Host.Router.Port))
            {
                var events = new CustomerEvents();
                var sdk = events.Request("u-zhang");
                // The customer is only queued, with no agent accepted yet, so the remote request
                // must fail.
                events.WaitFor("ServiceRequestQueuing");

                sdk.RequestRDPSupport();

                events.WaitFor("RDPSupportCreateFailed");
                // Cancelling the queue ends the request, so no waiting service is left behind for
                // later tests.
                sdk.CancelServiceQueuing();
                events.WaitFor("ServiceRequestCancelled");
            }
        }

        [Fact]
        public void ABackToBackCallNeedsBothNumbers()
        {
            // The call results arrive through callbacks, and the test collects them in a
            // BlockingCollection. TryTake gives up after 10 seconds, so a missing result fails the
            // assert instead of hanging.
            var results = new BlockingCollection<string>();
            CallSdkHelper.InitVoiceCall(new Aliyun_CallParam
            {
                ES_CALL_SUCCESS = (sender, e) => results.Add("success " + sender),
                ES_CALL_FAIL = (sender, e) => results.Add("fail " + sender)
            });
            Thread.Sleep(500);

            // Both calls report the caller's number as sender. The one with an empty callee must
            // end in failure, and the host must have recorded a call to the first callee.
            CallSdkHelper.CreateVoiceCall("13800000001", "4000000000");
            string first;
            Assert.True(results.TryTake(out first, 10000));
            CallSdkHelper.CreateVoiceCall("13800000001", "");
            string second;
            Assert.True(results.TryTake(out second, 10000));

            Assert.Equal("success 13800000001", first);
            Assert.Equal("fail 13800000001", second);
            Assert.Contains(server.Host.Calls, c => (string)c["Callee"] == "4000000000");
        }
    }
}
