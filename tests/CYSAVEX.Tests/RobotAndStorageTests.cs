/*
 * Checks the answering robot of AccountBiz in its two request forms, and the storage calls of
 * MainBiz, against the shared test server. The newer AliRobotRequestParam form returns messages
 * that carry recommendations and a session id for each sender. The older RobotRequestParam form
 * returns a list of answers and a single answer string. Every test runs signed in as the
 * "wx-zhang" account.
 */
using System.Linq;
using System.Net;
using CYSAVEX.BLL;
using CYSAVEX.Common.Api;
using CYSAVEX.Model.ApiRequestParam;
using Xunit;

namespace CYSAVEX.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection never run in parallel with each other. This matters
    /// because they share one server fixture and the static sign-in state.
    /// </summary>
    [Collection("server")]
    public class RobotAndStorageTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the sign-in here runs again before every
        /// test. The fixture parameter only makes xUnit supply the running server.
        /// </summary>
        public RobotAndStorageTests(ServerFixture server)
        {
            ServerFixture.SignIn("wx-zhang");
        }

        [Fact]
        public void TheRobotAnswersTheBestMatchAndRecommendsTheNext()
        {
            var ret = new AccountBiz().RobotRequestInfo(new AliRobotRequestParam { Text = "怎么创建企业", SenderId = "robot-a" }).Result;

            // Single fails unless exactly one message comes back for the question.
            var message = ret.Messages.Single();
            Assert.StartsWith("在“我的企业”页点击创建企业", message.ViewContent);
            Assert.Contains(message.Recommends, r => r.Title == "如何加入企业");
        }

        [Fact]
        public void TheRobotKeepsTheSessionOfItsSender()
        {
            var biz = new AccountBiz();
            // The session id of the first reply is kept so that it can be passed back in the next
            // request.
            string first = biz.RobotRequestInfo(new AliRobotRequestParam { Text = "截图", SenderId = "robot-b" }).Result.SessionId;

            // Passing the earlier SessionId keeps the session. Leaving it out on the next call
            // gives a new session, even though the sender is the same.
            string carried = biz.RobotRequestInfo(new AliRobotRequestParam { Text = "远程协助", SenderId = "robot-b", SessionId = first }).Result.SessionId;
            string fresh = biz.RobotRequestInfo(new AliRobotRequestParam { Text = "远程协助", SenderId = "robot-b" }).Result.SessionId;

            Assert.Equal(first, carried);
            Assert.NotEqual(first, fresh);
        }

        [Fact]
        public void TheRobotSaysSoWhenNothingMatches()
        {
            var ret = new AccountBiz().RobotRequestInfo(new AliRobotRequestParam { Text = "天气", SenderId = "robot-c" }).Result;
            // The old form takes the question in its lowercase question property and has no sender
            // or session.
            var old = new AccountBiz().RobotRequestInfo(new RobotRequestParam { question = "天气" }).Result;

            // The type is lowercased before comparing, so only its letters matter and not their
            // case.
            Assert.Equal("text", ret.Messages.Single().Type.ToLower());
            Assert.Equal("未查询到相关答案，请联系在线客服。", old.AnswerString);
        }

        [Fact]
        public void TheOldRobotGivesOnlyTheExactHit()
        {
            var ret = new AccountBiz().RobotRequestInfo(new RobotRequestParam { question = "如何创建企业" }).Result;

            // The old form still lists several candidate answers, but AnswerString holds only the
            // exactly matching one.
            Assert.True(ret.answers.Count > 1);
            Assert.Equal("在“我的企业”页点击创建企业，填写企业名称、联系人和手机号，获取验证码后提交即可。", ret.AnswerString);
        }

        [Fact]
        public void StorageGivesCredentialsAndTheDownloadAddressOfAStoredObject()
        {
            // GetSTS gives temporary credentials whose endpoint lies on the same API server.
            // GetFileOssUrl turns a stored object key into a download address, and a key that
            // isn't stored gives Success false.
            var sts = new MainBiz().GetSTS(new BucketParam()).Result;
            var url = new MainBiz().GetFileOssUrl(new RequestParam("seed/error-log.txt"));
            var missing = new MainBiz().GetFileOssUrl(new RequestParam("no/such/file"));

            Assert.False(string.IsNullOrEmpty(sts.SecurityToken));
            Assert.StartsWith(SendApi.ApiUrl, sts.EndPoint);
            // The body is decoded as UTF-8 so that the Chinese text compares equal.
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                Assert.Equal("打印机驱动报错：0x0000007c", client.DownloadString(url.Result));
            Assert.False(missing.Success);
        }
    }
}
