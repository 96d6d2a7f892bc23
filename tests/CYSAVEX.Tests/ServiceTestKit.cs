using System;
using System.Collections.Concurrent;
using System.Linq;
using CYSAVEX.BLL;
using CYSAVEX.Common;
using CYSAVEX.MelvoTor;
using CYSAVEX.MelvoTor.HttpRequest;
using CYSAVEX.MelvoTor.Model.GY;
using CYSAVEX.MelvoTor.Model.Msg;
using CYSAVEX.TCPNetty.SDK;
using Xunit;

namespace CYSAVEX.Tests
{
    /// <summary>
    /// The customer SDK's parameter as CustomerSdkHelper_Mibenia builds it (message server from
    /// the config answer), with every callback recording its name, sender and arguments.
    /// </summary>
    public class CustomerEvents
    {
        public class Recorded
        {
            public string Name;
            public object Sender;
            public EventArgs Args;
        }

        private class Recorder
        {
            public CustomerEvents Owner;
            public string Name;

            public void On(object sender, EventArgs args)
            {
                Owner.events.Add(new Recorded { Name = Name, Sender = sender, Args = args });
            }
        }

        private readonly BlockingCollection<Recorded> events = new BlockingCollection<Recorded>();
        public readonly GyCustomerCreateParam Param = new GyCustomerCreateParam();

        public CustomerEvents()
        {
            var config = new AccountBiz().GetAppConfigInfo().Result;
            Param.SdkIp = config.SdkIp;
            Param.SdkPort = Convert.ToInt32(config.SdkPort);
            foreach (var prop in typeof(GyCustomerCreateParam).GetProperties().Where(p => typeof(Delegate).IsAssignableFrom(p.PropertyType)))
                prop.SetValue(Param, Delegate.CreateDelegate(prop.PropertyType, new Recorder { Owner = this, Name = prop.Name }, typeof(Recorder).GetMethod("On")));
        }

        /// <summary>
        /// Creates the customer SDK with this parameter and asks for a human service.
        /// </summary>
        public ICustomerSDK Request(string userId)
        {
            string msg;
            var sdk = GyCustomerSDK.CreateCustSDK();
            Assert.True(sdk.CreateSDK(Param, out msg), msg);
            sdk.CreateServiceRequest(userId);
            return sdk;
        }

        /// <summary>
        /// A service of the user that the agent takes from the queue and accepts.
        /// </summary>
        public ICustomerSDK Connect(AgentPeer agent, string userId, string agentToken)
        {
            var sdk = Request(userId);
            WaitFor("ServiceRequestQueuing");
            ServerFixture.AsAgent(agentToken, QueueApi.ServiceReceptionApi);
            agent.Send(userId, NotifyMsgType.ChatAcceptRequest);
            WaitFor("ServiceRequestConnected");
            return sdk;
        }

        /// <summary>
        /// The agent ends the service.
        /// </summary>
        public void Hangup(AgentPeer agent, string userId)
        {
            agent.Send(userId, NotifyMsgType.ChatDisconnected);
            WaitFor("ServiceRequestDisconnected");
        }

        /// <summary>
        /// The next callback, which must come within ten seconds.
        /// </summary>
        public Recorded Next()
        {
            Recorded next;
            Assert.True(events.TryTake(out next, 10000), "no callback came");
            return next;
        }

        /// <summary>
        /// Skips callbacks until the named one comes.
        /// </summary>
        public Recorded WaitFor(string name)
        {
            Recorded next;
            while ((next = Next()).Name != name) { }
            return next;
        }

        public bool Any(string name)
        {
            return events.Any(e => e.Name == name);
        }
    }

    /// <summary>
    /// Plays an agent of the data file on the message router through the TCP message SDK: it
    /// answers heartbeat checks, decrypts what it receives and encrypts what it sends, as the
    /// agent's program does.
    /// </summary>
    public class AgentPeer : IDisposable
    {
        public readonly string Id;
        public readonly BlockingCollection<MsgStandardModel> Received = new BlockingCollection<MsgStandardModel>();
        public readonly BlockingCollection<MsgStandardModel> Wire = new BlockingCollection<MsgStandardModel>();
        private readonly ITCPNettyHandler handler;

        public AgentPeer(string id, int routerPort)
        {
            Id = id;
            handler = TCPNettyFactory.CreateNettyHandler("127.0.0.1", routerPort);
            handler.OnNotification = (sender, content) =>
            {
                var model = CommonTools.DeserializeJsonToObject<MsgStandardModel>(content);
                if (model.NotifyType == NotifyMsgType.ApiCheckHeartbeat)
                {
                    handler.SendMessage(model.Sender, CommonTools.SerializeObjectJsonTo(new MsgStandardModel { NotifyType = NotifyMsgType.ApiHeartbeatResponse, Sender = Id, Receiver = model.Sender }));
                    return;
                }
                Wire.Add(CommonTools.DeserializeJsonToObject<MsgStandardModel>(content));
                if (!string.IsNullOrEmpty(model.SendJsonContent))
                    model.SendJsonContent = DEncrypt.Decrypt(model.SendJsonContent);
                Received.Add(model);
            };
            Assert.DoesNotContain("tcp error", handler.Register(id));
        }

        public void Bind(string other)
        {
            handler.Bind(Id, other);
        }

        public void Send(string to, NotifyMsgType type, string content = null)
        {
            handler.SendMessage(to, CommonTools.SerializeObjectJsonTo(new MsgStandardModel
            {
                Sender = Id,
                Receiver = to,
                NotifyType = type,
                SendJsonContent = content == null ? null : DEncrypt.Encrypt(content)
            }));
        }

        /// <summary>
        /// Skips received messages until one of the type comes, within ten seconds.
        /// </summary>
        public MsgStandardModel Next(NotifyMsgType type)
        {
            MsgStandardModel next;
            do
                Assert.True(Received.TryTake(out next, 10000), "no " + type + " came");
            while (next.NotifyType != type);
            return next;
        }

        public void Dispose()
        {
            handler.Quit(Id);
        }
    }
}
