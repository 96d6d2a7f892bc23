/*
 * Tests AccountBiz's enterprise flows against seeded server data. CreateEnterprise answers with a
 * RetType chosen by the phone: 0 creates a new enterprise, 1 offers to link a known customer, and
 * 2 offers to join an existing enterprise. CreateEnterprise_Step2 then completes the offer from
 * the RetType and ids copied back into the same parameter. A join request stays at State 0 until a
 * manager audits it; Pass sets State 1, while Reject and Delete remove the membership. Each test
 * signs in the user it acts as, because the biz calls act for whoever signed in last.
 */
using System.Linq;
using CYSAVEX.BLL;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using CYSAVEX.Model.Enum;
using Xunit;

namespace CYSAVEX.Tests
{
    [Collection("server")]
    public class EnterpriseTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own AccountBiz.
        /// </summary>
        private readonly AccountBiz biz = new AccountBiz();

        /// <summary>
        /// Unlike the other classes, nobody is signed in here; every test picks its user through
        /// NewUser or ServerFixture.SignIn.
        /// </summary>
        public EnterpriseTests(ServerFixture server)
        {
        }

        /// <summary>
        /// Signs in or registers a user by login code, and that user becomes the current one. Each
        /// test uses its own code to get a fresh user, and a code used before signs that same user
        /// back in.
        /// </summary>
        private static LoginRetParam NewUser(string code)
        {
            var ret = LoginBiz.OpenLoginOrRegister(SoftType.GCS, code);
            // ret.Message is the assert's message, so a failed login shows the server's reason.
            Assert.True(ret.Success, ret.Message);
            return ret.Result;
        }

        /// <summary>
        /// The phone decides which RetType CreateEnterprise answers, so each test passes the phone
        /// seeded for its case; putting the phone in the name keeps enterprise names distinct.
        /// </summary>
        private CreateEnterpriseParam Create(LoginRetParam user, string phone)
        {
            return new CreateEnterpriseParam { Name = "新建企业" + phone, LinkMan = user.Name, Phone = phone, AgentNumber = "02809999", AgentName = "示例云总部", CreatorId = user.Id };
        }

        [Fact]
        public void ANewPhoneCreatesTheEnterpriseWithItsCreatorAsManager()
        {
            var user = NewUser("create-new");

            var ret = biz.CreateEnterprise(Create(user, "13600000001"));

            // For RetType 0 the new enterprise is the creator's only one, the creator is its
            // manager (IsManager 1), and the current user's info now points at it.
            Assert.Equal(0, ret.Result.RetType);
            var mine = biz.GetUserAllEnList(user.Id).Result.Single();
            Assert.Equal(ret.Result.EnId, mine.ID);
            Assert.Equal(1, mine.IsManager);
            Assert.Equal(ret.Result.EnId, biz.GetUserOrEnInfo().Result.UserInfo.EnId);
        }

        [Fact]
        public void APhoneOfAnEnterpriseOffersToJoinItAndStep2JoinsAsWaiting()
        {
            var user = NewUser("create-enterprise-phone");
            var param = Create(user, "13900000002");

            var ret = biz.CreateEnterprise(param);
            // Step 2 is driven by the first answer: its RetType and EnId are copied into the same
            // param. For RetType 2, step 2 joins that enterprise instead of creating one.
            param.RetType = ret.Result.RetType;
            param.EnId = ret.Result.EnId;
            var joined = biz.CreateEnterprise_Step2(param);

            Assert.Equal(2, ret.Result.RetType);
            Assert.Equal("时代贸易有限公司", ret.Result.EnName);
            Assert.True(joined.Result, joined.Message);
            // The join leaves a membership at State 0, still waiting for a manager.
            Assert.Equal(0, biz.GetUserAllEnList(user.Id).Result.Single(e => e.ID == "en-time").State);
        }

        [Fact]
        public void APhoneOfAKnownCustomerOffersToLinkItAndStep2CreatesTheLinkedEnterprise()
        {
            var user = NewUser("create-customer-phone");
            var param = Create(user, "13700000009");

            var ret = biz.CreateEnterprise(param);
            // For RetType 1 the customer's CustId and CustCode are carried instead. Step 2 then
            // creates a new enterprise, managed by the user and linked to that customer, as the
            // ForeignId shows.
            param.RetType = ret.Result.RetType;
            param.CustId = ret.Result.CustId;
            param.CustCode = ret.Result.CustCode;
            var linked = biz.CreateEnterprise_Step2(param);

            Assert.Equal(1, ret.Result.RetType);
            Assert.Equal("明星商行", ret.Result.CustName);
            Assert.True(linked.Result, linked.Message);
            Assert.Equal(1, biz.GetUserAllEnList(user.Id).Result.Single().IsManager);
            Assert.Equal("cust-free", biz.GetClientInfo(user.Id).Result.ForeignId);
        }

        /// <summary>
        /// The manager sees the waiting member, approves it, and the member then has the
        /// enterprise.
        /// </summary>
        [Fact]
        public void AJoinRequestWaitsUntilTheManagerApprovesIt()
        {
            var manager = NewUser("audit-manager");
            string enId = biz.CreateEnterprise(Create(manager, "13600000002")).Result.EnId;
            // This is read before any request, so the later true comes from this join alone.
            bool waitingBefore = biz.CheckAuditUsers(manager.Id).Result;
            var user = NewUser("join-approve");
            var sent = biz.JoinEnterprise(new JoinEnParam { UserId = user.Id, EnId = enId, ValidInfo = "我是新同事" });
            // An identical second request must fail, so one user cannot queue twice for the same
            // enterprise.
            var again = biz.JoinEnterprise(new JoinEnParam { UserId = user.Id, EnId = enId, ValidInfo = "我是新同事" });

            // NewUser("join-approve") made the joining user current; calling NewUser with the
            // manager's code again signs the manager back in for the checks and the audit below.
            NewUser("audit-manager");
            bool waiting = biz.CheckAuditUsers(manager.Id).Result;
            var member = biz.GetAllEnterpriseUsers(enId).Result.Single();
            // OptId takes the membership row's ID, not the user's id.
            var approved = biz.AuditJoinOpt(new CmsAuditOptParam { OptId = member.ID, OptType = OptType.Pass });

            Assert.False(waitingBefore);
            Assert.True(sent.Success, sent.Message);
            Assert.False(again.Success);
            Assert.True(waiting);
            Assert.Equal(0, member.State);
            Assert.Equal("我是新同事", member.VerifyMsg);
            Assert.True(approved.Result, approved.Message);
            // After approval nothing waits, so CheckAuditUsers is false again, and the member's
            // State is 1.
            Assert.False(biz.CheckAuditUsers(manager.Id).Result);
            Assert.Equal(1, biz.GetAllEnterpriseUsers(enId).Result.Single().State);
            Assert.Equal(enId, biz.GetClientInfo(user.Id).Result.Id);
        }

        [Fact]
        public void RejectAndDeleteTakeTheMemberOffTheList()
        {
            var rejected = NewUser("join-reject");
            var deleted = NewUser("join-delete");
            biz.JoinEnterprise(new JoinEnParam { UserId = rejected.Id, EnId = "en-time" });
            biz.JoinEnterprise(new JoinEnParam { UserId = deleted.Id, EnId = "en-time" });
            // The audits below need a user allowed to audit en-time, so that user is signed in
            // before the members are listed.
            ServerFixture.SignIn("wx-sun");
            var members = biz.GetAllEnterpriseUsers("en-time").Result;

            // Both the rejected and the deleted member must be gone from the list afterwards.
            biz.AuditJoinOpt(new CmsAuditOptParam { OptId = members.Single(m => m.UserId == rejected.Id).ID, OptType = OptType.Reject });
            biz.AuditJoinOpt(new CmsAuditOptParam { OptId = members.Single(m => m.UserId == deleted.Id).ID, OptType = OptType.Delete });

            var left = biz.GetAllEnterpriseUsers("en-time").Result;
            Assert.DoesNotContain(left, m => m.UserId == rejected.Id || m.UserId == deleted.Id);
            Assert.Empty(biz.GetUserAllEnList(rejected.Id).Result);
        }

        [Fact]
        public void OnlyAManagerAuditsAndOnlyAnExistingMember()
        {
            ServerFixture.SignIn("wx-sun");
            // For an unknown member id, the signed-in user gets the specific not-found message.
            // For an existing member id, the other user is refused, as the test name puts it.
            var missing = biz.AuditJoinOpt(new CmsAuditOptParam { OptId = "no-such-member", OptType = OptType.Pass });
            ServerFixture.SignIn("wx-wang");
            var notManager = biz.AuditJoinOpt(new CmsAuditOptParam { OptId = "m-zhao", OptType = OptType.Pass });

            Assert.False(missing.Success);
            Assert.Equal("审核的成员不存在", missing.Message);
            Assert.False(notManager.Success);
        }

        [Fact]
        public void QuitLeavesTheEnterpriseAndItsChoice()
        {
            var user = NewUser("quit");
            biz.JoinEnterprise(new JoinEnParam { UserId = user.Id, EnId = "en-time" });
            ServerFixture.SignIn("wx-sun");
            biz.AuditJoinOpt(new CmsAuditOptParam { OptId = biz.GetAllEnterpriseUsers("en-time").Result.Single(m => m.UserId == user.Id).ID, OptType = OptType.Pass });

            var quit = biz.QuitEnterprise(new QuitEnterpriseModel { UserId = user.Id, EnId = "en-time" });
            // Quitting twice fails the second time because the membership is already gone. After
            // the first quit, the user has no enterprise left and GetClientInfo gives null.
            var again = biz.QuitEnterprise(new QuitEnterpriseModel { UserId = user.Id, EnId = "en-time" });

            Assert.True(quit.Result);
            Assert.Empty(biz.GetUserAllEnList(user.Id).Result);
            Assert.Null(biz.GetClientInfo(user.Id).Result);
            Assert.False(again.Success);
        }

        [Fact]
        public void AnUnknownEnterpriseOrProviderCodeIsRefused()
        {
            ServerFixture.SignIn("wx-zhang");

            // A known enterprise code gives its data and an unknown one gives the not-found
            // message; an unknown provider code only has to fail.
            Assert.Equal("示例科技有限公司", biz.SearchEnInfo("E00001").Result.Name);
            Assert.Equal("企业编号不存在", biz.SearchEnInfo("E99999").Message);
            Assert.Equal("示例云总部", biz.GetSpInfoByCode("02809999").Result.name);
            Assert.False(biz.GetSpInfoByCode("00000000").Success);
        }

        [Fact]
        public void BalancesAreTheEnterprisesWithTheirBuyType()
        {
            ServerFixture.SignIn("wx-zhang");

            // The three ids cover two enterprises of type number (one with Count 50), a single
            // enterprise of type time, and no balance at all.
            var counts = biz.GetUserBalanceList("u-zhang").Result;
            var userCount = biz.GetUserBalanceList("u-sun").Result;
            var none = biz.GetUserBalanceList("u-li").Result;

            Assert.Equal(2, counts.Count(b => b.BuyType == (int)BuyType.number));
            Assert.Contains(counts, b => b.Count == 50);
            Assert.Equal(BuyType.time, (BuyType)userCount.Single().BuyType);
            Assert.Empty(none);
        }

        [Fact]
        public void AVerifyCodeIsSentForAPhoneOnly()
        {
            ServerFixture.SignIn("wx-zhang");

            var code = new MainBiz().GetVerifyCode("13800000001");
            var bad = new MainBiz().GetVerifyCode("12345");

            // A good phone gets exactly six digits back; a string that is not a phone is refused.
            Assert.Matches("^[0-9]{6}$", code.Result);
            Assert.False(bad.Success);
        }
    }
}
