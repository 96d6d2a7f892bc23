/*
 * Tests the client helpers against the shared server fixture. They cover the SysSet.ini round trip
 * between the client's FileTools and Common's CommonTools, the number checks, token-based message
 * routing, download file naming, how a download reports its end, an upload and download round
 * trip, and the renew page reading an encrypted order. The constructor signs in before every test,
 * and the upload test also keeps the signed-in user in StaticData.LoginUser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYSAVEX.Client;
using CYSAVEX.Client.Async;
using CYSAVEX.Client.Helper;
using CYSAVEX.Common;
using CYSAVEX.Common.Aliyun;
using CYSAVEX.Common.Messager;
using Xunit;

namespace CYSAVEX.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so these tests can share the server's
    /// data and the ini file without racing each other.
    /// </summary>
    [Collection("server")]
    public class ClientHelperTests
    {
        public ClientHelperTests(ServerFixture server)
        {
            // xUnit builds a new instance for each test, so this sign-in runs before every Fact
            // here; the returned user is dropped, unlike in the upload test.
            ServerFixture.SignIn("wx-zhang");
        }

        /// <summary>
        /// The client writes SysSet.ini beside its program, and Common reads the same file.
        /// </summary>
        [Fact]
        public void SysSetIniKeepsWhatTheClientWrites()
        {
            // A fresh GUID as the value means a pass cannot come from something an earlier run
            // left in the ini.
            string value = Guid.NewGuid().ToString("N");
            FileTools.WriteSysSetIniString("TestKey", value);
            FileTools.WriteSysSetIniString("TestOther", "other");
            // Writing TestKey again after another key checks that the second write replaces the
            // first, so both readers must give value + "2".
            FileTools.WriteSysSetIniString("TestKey", value + "2");

            Assert.Equal(value + "2", FileTools.ReadSysSetIniString("TestKey"));
            Assert.Equal(value + "2", CommonTools.ReadSysSetIniString("TestKey"));
            Assert.Equal("other", FileTools.ReadSysSetIniString("TestOther"));
            // For a key that was never written, the second argument comes back as the default.
            Assert.Equal("默认", FileTools.ReadSysSetIniString("TestMissing", "默认"));
        }

        [Fact]
        public void PhoneAgentAndDogNumbersFollowTheirRules()
        {
            // The cases mark the edges each check keeps. An 11-digit mobile starting 13 passes,
            // while one starting 12 or with only 10 digits fails. A landline with a hyphenated
            // area code passes, an agent number containing a letter fails, and a dog number needs
            // six digits, so five fail.
            Assert.True(RegexCheck.CheckTelNo("13800000001"));
            Assert.True(RegexCheck.CheckTelNo("0571-88888888"));
            Assert.False(RegexCheck.CheckTelNo("12800000001"));
            Assert.False(RegexCheck.CheckTelNo("1380000000"));
            Assert.True(RegexCheck.CheckAgentNum("02809999"));
            Assert.False(RegexCheck.CheckAgentNum("0280999a"));
            Assert.True(RegexCheck.CheckDogNum("123456"));
            Assert.False(RegexCheck.CheckDogNum("12345"));
        }

        [Fact]
        public void MessagesReachOnlyTheRecipientsOfTheirToken()
        {
            var received = new List<string>();
            // These objects are the recipients registered under each token; the GC.KeepAlive calls
            // at the end keep both reachable until the sends are done.
            object page = new object(), window = new object();
            MessageManager.InitMessage(page, "Dialogue_Page", m => received.Add("page:" + ((MessageEntity<MessageType>)m).Message));
            MessageManager.InitMessage(window, "Main_Window", m => received.Add("window:" + ((MessageEntity<MessageType>)m).MessageType));

            MessageManager.SendMessage(new MessageEntity<MessageType> { MessageType = MessageType.ClickRecommendMsg, Message = "如何加入企业" }, "Dialogue_Page");
            MessageManager.SendMessage(new MessageEntity<MessageType> { MessageType = MessageType.CloseClient }, "Main_Window");

            // Each handler adds its own prefix and logs a different field, so this exact list
            // proves each message reached only the recipient of its token, in send order.
            Assert.Equal(new[] { "page:如何加入企业", "window:CloseClient" }, received);
            GC.KeepAlive(page);
            GC.KeepAlive(window);
        }

        [Fact]
        public void ADownloadPathTakesTheFirstFreeNumber()
        {
            // The directory is never created before the first check, so the first path has no
            // clash at all.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string path = Path.Combine(dir, "a.txt");

            // With nothing at the path, CheckDownlandUrl returns it unchanged.
            Assert.Equal(path, path.CheckDownlandUrl());
            File.WriteAllText(path, "");
            // With a.txt and a(1).txt taken, the next free name is a(2).txt: the number goes in
            // brackets before the extension.
            File.WriteAllText(Path.Combine(dir, "a(1).txt"), "");

            Assert.Equal(Path.Combine(dir, "a(2).txt"), path.CheckDownlandUrl());
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ADownloadReportsItsEndWithAnEmptyMessageOrTheError()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            var ends = new List<string>();

            // The callback records msg only once percent reaches 1, so ends gets one entry per
            // finished download. The file is read on the next line, so the test relies on Download
            // having finished writing when it returns.
            DownloadFile.Download(path, DialogueAsyncFunc.GetFileOssUrl_Func("seed/error-log.txt"), (percent, speed, msg) => { if (percent >= 1) ends.Add(msg); });
            string content = File.ReadAllText(path);
            // This URL names an object that does not exist, so its end message must mention 404
            // and no file may be left at path + ".2".
            DownloadFile.Download(path + ".2", SendApiUrl("/oss/cysavex/no/such/file"), (percent, speed, msg) => { if (percent >= 1) ends.Add(msg); });

            Assert.Equal("打印机驱动报错：0x0000007c", content);
            Assert.Equal("", ends[0]);
            Assert.Contains("404", ends[1]);
            Assert.False(File.Exists(path + ".2"));
            // Assert.Throws matches the exact type, so a missing key must throw a plain Exception,
            // not a subclass.
            Assert.Throws<Exception>(() => DialogueAsyncFunc.GetFileOssUrl_Func("no/such/file"));
            File.Delete(path);
        }

        [Fact]
        public void AnUploadedFileDownloadsWithTheSameBytes()
        {
            // The user is kept in StaticData.LoginUser because the uploaded object's key starts
            // with that user's folder, as the StartsWith check below shows.
            StaticData.LoginUser = ServerFixture.SignIn("wx-zhang");
            string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            var bytes = new byte[200000];
            // Random seeded with 7 gives the same 200000 bytes every run, so a failure can be
            // repeated.
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(local, bytes);
            string copy = local + ".copy";
            var progress = new List<double>();

            string ossFileName = DialogueAsyncFunc.UploadFile_Func(local);
            DownloadFile.Download(copy, DialogueAsyncFunc.GetFileOssUrl_Func(ossFileName), (percent, speed, msg) => progress.Add(percent));

            Assert.StartsWith("client/u-zhang/", ossFileName);
            Assert.Equal(bytes, File.ReadAllBytes(copy));
            // The last report must be exactly 1, and more than one report must come, so progress
            // is reported in steps before the end.
            Assert.Equal(1, progress[progress.Count - 1]);
            Assert.True(progress.Count > 1);
            File.Delete(local);
            File.Delete(copy);
        }

        /// <summary>
        /// The renew page reads the order that the client encrypts, and answers unpaid.
        /// </summary>
        [Fact]
        public void TheRenewPageShowsTheEncryptedOrderUnpaid()
        {
            // The order is serialized to JSON and then encrypted. EscapeDataString is needed
            // because the cipher text goes into a query string.
            string param = DESEncryptServer.ParametEncryptMore(CommonTools.SerializeObjectJsonTo(new { ForeignId = "cust-demo", Expirationdate = DateTime.Now, Usercount = 5 }));

            string page;
            // UTF-8 decoding is needed for the Chinese text checks on the page to match.
            using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
                page = client.DownloadString(SendApiUrl("/Customer/CysavexRenew?param=" + Uri.EscapeDataString(param)));

            Assert.Contains("cust-demo", page);
            Assert.Contains("未支付", page);
        }

        private static string SendApiUrl(string path)
        {
            return CYSAVEX.Common.Api.SendApi.ApiUrl + path;
        }
    }
}
