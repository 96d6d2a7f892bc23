/*
 * Tests the sign-in routes of LoginBiz and the user identity that later AccountBiz and MainBiz
 * calls carry. These routes are WeChat codes read from the fixture's sign-in page, saved open ids
 * through ServerFixture.SignIn, and jump-in codes for each SoftType. SendApi keeps Token and
 * ApiUrl as static state shared by every test in the collection. Tests that change them put the
 * old values back in finally blocks, so the rest keep a working server and sign-in.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using CYSAVEX.BLL;
using CYSAVEX.Common.Api;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.Enum;
using Xunit;

namespace CYSAVEX.Tests
{
    [Collection("server")]
    public class SignInTests
    {
        private readonly ServerFixture server;

        public SignInTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// The sign-in page redirects with a code; WeChatLogin turns it into the user of that
        /// WeChat account, created on first sign-in and found again on the next.
        /// </summary>
        [Fact]
        public void WeChatCodeFromTheSignInPageSignsTheUserIn()
        {
            // Each call gets its own code, because a code works for only one sign-in. Both codes
            // name the same open id.
            var first = new LoginBiz().WeChatLogin(new LoginParam { WxCode = AuthorizeCode("wx-new-user") });
            var again = new LoginBiz().WeChatLogin(new LoginParam { WxCode = AuthorizeCode("wx-new-user") });

            Assert.True(first.Success, first.Message);
            Assert.Equal(first.Result.Id, again.Result.Id);
            Assert.Equal("wx-new-user", again.Result.WeChatOpenId);
            // A user created on first sign-in starts with a TryCount of 3.
            Assert.Equal(3, first.Result.TryCount);
        }

        [Fact]
        public void AWeChatCodeIsGoodForOneSignInOnly()
        {
            // The first sign-in with the code must succeed, so the refusal that follows can only
            // come from reuse.
            string code = AuthorizeCode("wx-zhang");
            Assert.True(new LoginBiz().WeChatLogin(new LoginParam { WxCode = code }).Success);

            var reused = new LoginBiz().WeChatLogin(new LoginParam { WxCode = code });

            Assert.False(reused.Success);
            Assert.Equal("微信授权码无效", reused.Message);
        }

        [Fact]
        public void SavedOpenIdSignsTheKnownUserIn()
        {
            var user = ServerFixture.SignIn("wx-zhang");

            Assert.Equal("u-zhang", user.Id);
            Assert.Equal("示例科技有限公司", user.EnName);
        }

        [Fact]
        public void JumpInFromAnotherProgramFindsTheUserByItsCode()
        {
            // The user is found by program and code together. The same code under GCS gives the
            // same user twice, and under GCP a different one.
            var first = LoginBiz.OpenLoginOrRegister(SoftType.GCS, "jump-001");
            var again = LoginBiz.OpenLoginOrRegister(SoftType.GCS, "jump-001");
            var otherProgram = LoginBiz.OpenLoginOrRegister(SoftType.GCP, "jump-001");

            Assert.True(first.Success, first.Message);
            Assert.Equal(first.Result.Id, again.Result.Id);
            Assert.NotEqual(first.Result.Id, otherProgram.Result.Id);
        }

        [Fact]
        public void CallsAfterSignInCarryTheUser()
        {
            // Each SignIn replaces the identity that later calls carry, so zhang's info is read
            // before signing in as li.
            ServerFixture.SignIn("wx-zhang");
            var zhang = new AccountBiz().GetUserOrEnInfo();
            ServerFixture.SignIn("wx-li");
            var li = new AccountBiz().GetUserOrEnInfo();

            Assert.Equal("u-zhang", zhang.Result.UserInfo.Id);
            Assert.Equal("E00001", zhang.Result.EnInfo.Code);
            Assert.Equal(Model.ApiResponseParam.BuyType.number, zhang.Result.EnInfo.BuyType);
            Assert.Equal("u-li", li.Result.UserInfo.Id);
            // Li belongs to no enterprise, so EnInfo comes back null rather than empty.
            Assert.Null(li.Result.EnInfo);
        }

        [Fact]
        public void ConfigGivesTheMessageAndWebsocketPorts()
        {
            ServerFixture.SignIn("wx-zhang");

            // The configuration must report the fixture's actual router and notifier ports as
            // strings.
            var config = new AccountBiz().GetAppConfigInfo();

            Assert.True(config.Success, config.Message);
            Assert.Equal(server.Host.Router.Port.ToString(), config.Result.SdkPort);
            Assert.Equal(server.Host.Notifier.Port.ToString(), config.Result.WebSocketPort);
        }

        [Fact]
        public void UpdateClientInfoSavesNameAndPhoneAndChoosesTheEnterprise()
        {
            var user = ServerFixture.SignIn("wx-wang");
            var biz = new AccountBiz();

            // The result names the chosen enterprise. The second call has no phone and a different
            // enterprise, and it is refused without changing the client's enterprise, which stays
            // "en-demo".
            var ret = biz.UpdateClientInfo(new UpdateClientParam { ClientUserId = user.Id, ClientUserName = "王五五", ClientUserPhone = "13800000033", EnID = "en-demo" });
            var refused = biz.UpdateClientInfo(new UpdateClientParam { ClientUserId = user.Id, ClientUserName = "王五五", EnID = "en-time" });

            Assert.True(ret.Success, ret.Message);
            Assert.Equal("示例科技有限公司", ret.Result.Name);
            Assert.Equal("13800000033", biz.GetUserOrEnInfo().Result.UserInfo.Phone);
            Assert.Equal("王五五", new MainBiz().GetCustInfoById(new RequestParam(user.Id)).Result.Name);
            Assert.False(refused.Success);
            Assert.Equal("en-demo", biz.GetClientInfo(user.Id).Result.Id);
        }

        [Fact]
        public void CallsWithoutSignInAreRefused()
        {
            // The token is saved and cleared. The finally block restores it even when the
            // assertion throws, so later tests stay signed in.
            string token = SendApi.Token;
            SendApi.Token = null;
            try
            {
                var ret = new AccountBiz().GetUserOrEnInfo();
                Assert.False(ret.Success);
            }
            finally
            {
                SendApi.Token = token;
            }
        }

        [Fact]
        public void AnUnreachableServerGivesSuccessFalseWithItsMessage()
        {
            // When the server can't be reached, the call still returns a failed result rather than
            // throwing, and its Message and RetMsg are the same text.
            var ret = WithNoServer(() => new AccountBiz().GetAppConfigInfo());

            Assert.False(ret.Success);
            Assert.False(string.IsNullOrEmpty(ret.Message));
            Assert.Equal(ret.Message, ret.RetMsg);
        }

        [Fact]
        public void GetClientInfoWithABlankIdMakesNoRequest()
        {
            // No server is reachable here, yet the message is the blank-parameter one and not a
            // connection error. So a blank id is refused before any request is made.
            var ret = WithNoServer(() => new AccountBiz().GetClientInfo(" "));

            Assert.False(ret.Success);
            Assert.Equal("传入参数为空", ret.Message);
        }

        /// <summary>
        /// Points ApiUrl at a port taken from FreePort for the duration of the call. The original
        /// address is restored in finally even if the call throws.
        /// </summary>
        private static T WithNoServer<T>(Func<T> call)
        {
            string url = SendApi.ApiUrl;
            SendApi.ApiUrl = "http://127.0.0.1:" + ServerFixture.FreePort();
            try { return call(); }
            finally { SendApi.ApiUrl = url; }
        }

        /// <summary>
        /// What the sign-in window's browser does: confirm on the sign-in page, read the code from
        /// the redirect.
        /// </summary>
        private string AuthorizeCode(string openId)
        {
            // The redirect address is escaped so that its own characters stay inside the
            // redirect_uri value. The code is taken as the lowercase hex digits after the first
            // "code=" in the response text.
            var request = (HttpWebRequest)WebRequest.Create(server.Host.BaseUrl + "/WeChat/Authorize?openid=" + openId + "&redirect_uri=" + Uri.EscapeDataString("http://localhost/signin"));
            using (var response = new StreamReader(request.GetResponse().GetResponseStream()))
                return Regex.Match(response.ReadToEnd(), "code=([0-9a-f]+)").Groups[1].Value;
        }
    }
}
