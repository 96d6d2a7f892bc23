using System;
using System.Net;
using System.Net.Sockets;
using CYSAVEX.BLL;
using CYSAVEX.Common.Api;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using CYSAVEX.ServerStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CYSAVEX.Tests
{
    /// <summary>
    /// Starts the server stand-in once for all tests, on free loopback ports, with a one-second
    /// message heartbeat, and points SendApi at it.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly ServerHost Host;

        public ServerFixture()
        {
            Host = ServerHost.Start(FreePort(), FreePort(), FreePort(), AppDomain.CurrentDomain.BaseDirectory, 1);
            SendApi.ApiUrl = Host.BaseUrl;
        }

        public void Dispose()
        {
            Host.Stop();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Signs in with a saved WeChat OpenId; later calls carry this user.
        /// </summary>
        public static LoginRetParam SignIn(string openId)
        {
            var ret = new LoginBiz().WeChatAutoLogin(new LoginParam { OpenId = openId });
            Assert.True(ret.Success, ret.Message);
            return ret.Result;
        }

        /// <summary>
        /// Runs a call as an agent of the data file, then restores the signed-in user.
        /// </summary>
        public static T AsAgent<T>(string agentToken, Func<T> call)
        {
            string token = SendApi.Token;
            SendApi.Token = agentToken;
            try { return call(); }
            finally { SendApi.Token = token; }
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
