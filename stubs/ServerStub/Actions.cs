// Part of the server stand-in (see ServerHost.cs): the API actions, each answered from the
// in-memory state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace CYSAVEX.ServerStub
{
    public partial class ServerHost
    {
        private readonly Dictionary<string, string> weChatCodes = new Dictionary<string, string>();
        private readonly Dictionary<string, string> robotSessions = new Dictionary<string, string>();
        private readonly List<string> queue = new List<string>();
        private readonly Dictionary<string, List<string>> transfers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Customers handed on by a transfer, whose service is charged already.
        /// </summary>
        private readonly HashSet<string> handedOn = new HashSet<string>();
        public readonly Dictionary<string, string> ValidCodes = new Dictionary<string, string>();
        public readonly List<JObject> Calls = new List<JObject>();
        public readonly List<string> ModuleLogs = new List<string>();

        /// <summary>
        /// Gives the agents of the data file their tokens, and dates the seeded service records
        /// DaysAgo days back, so that they fall in the client's default date range.
        /// </summary>
        private void Seed()
        {
            foreach (var agent in Items("Agents"))
                tokens[(string)agent["Token"]] = agent;
            foreach (var record in Items("Records"))
            {
                var begin = DateTime.Today.AddDays(-(int)record["DaysAgo"]).AddHours(10);
                record["BeginDateTime"] = begin;
                record["EndDateTime"] = begin.AddMinutes(30);
                int minute = 0;
                foreach (var detail in Items("RecordDetails").Where(p => (string)p["ServiceRecordId"] == (string)record["ServiceRecordId"]))
                    detail["ReceiptDate"] = begin.AddMinutes(minute++);
            }
            foreach (var item in ((JObject)Data["Objects"]).Properties())
                objects[item.Name] = Encoding.UTF8.GetBytes((string)item.Value);
        }

        private void RegisterActions()
        {
            #region 登录与用户
            actions["Login/WeChat"] = r =>
            {
                string openId;
                string code = r.Str("Code") ?? "";
                if (!weChatCodes.TryGetValue(code, out openId))
                    throw new StubError("微信授权码无效");
                weChatCodes.Remove(code);
                return SignIn(r, FindOrCreateUser("WeChatOpenId", openId));
            };
            actions["Login/AutoWeChat"] = r => SignIn(r, FindOrCreateUser("WeChatOpenId", Required(r.Str("Code"), "OpenId为空")));
            actions["Login/OpenSoft"] = r => SignIn(r, FindOrCreateUser("SoftCode", r.Str("Code") + ":" + Required(r.Str("Password"), "跳转码为空")));
            actions["Other/APPClientConfig"] = r => new JObject
            {
                ["WebSocketIp"] = "127.0.0.1",
                ["WebSocketPort"] = Notifier.Port.ToString(),
                ["RedisIp"] = "",
                ["RedisPort"] = "",
                ["SdkIp"] = "127.0.0.1",
                ["SdkPort"] = Router.Port.ToString()
            };
            actions["Other/WriteLoggerApi"] = r =>
            {
                ModuleLogs.Add(r.Param);
                return "ok";
            };
            actions["ClientUser/GetUserOrEnInfo"] = r =>
            {
                var user = r.NeedUser();
                var en = Find("Enterprises", "Id", (string)user["EnId"]);
                return new JObject { ["UserInfo"] = UserView(user), ["EnInfo"] = en == null ? null : EnView(en) };
            };
            actions["ClientUser/GetClient"] = r =>
            {
                var user = Need(Find("Users", "Id", r.Param), "客户不存在");
                var en = Find("Enterprises", "Id", (string)user["EnId"]);
                return en == null ? null : EnView(en);
            };
            actions["ClientUser/AlterClientUser"] = r =>
            {
                var user = string.IsNullOrEmpty(r.Str("ClientUserId")) ? r.NeedUser() : Need(Find("Users", "Id", r.Str("ClientUserId")), "客户不存在");
                string name = Required(r.Str("ClientUserName"), "客户名称为空"), enId = r.Str("EnID") ?? "";
                if (enId != "" && !Items("Members").Any(m => (string)m["EnterpriseID"] == enId && (string)m["UserId"] == (string)user["Id"] && (int)m["State"] == 1))
                    throw new StubError("未加入该企业");
                user["Name"] = name;
                user["Phone"] = r.Str("ClientUserPhone") ?? "";
                user["EnId"] = enId;
                var en = Find("Enterprises", "Id", enId);
                return en == null ? null : EnView(en);
            };
            actions["ClientUser/GetShowInfo"] = r =>
            {
                var user = Need(Find("Users", "Id", r.Param), "客户不存在");
                var en = Find("Enterprises", "Id", (string)user["EnId"]);
                return new JObject
                {
                    ["Id"] = user["Id"],
                    ["Name"] = user["Name"],
                    ["Phone"] = user["Phone"],
                    ["EnName"] = en == null ? "" : en["Name"],
                    ["EnCode"] = en == null ? "" : en["Code"],
                    ["ServiceCount"] = Items("Records").Count(p => (string)p["ClientUserId"] == (string)user["Id"]),
                    ["ServiceMark"] = user["ServiceMark"]
                };
            };
            actions["Seat/GetShowInfo"] = r =>
            {
                var agent = Need(Find("Agents", "AgentId", r.Param), "坐席不存在");
                return new JObject { ["AgentId"] = agent["AgentId"], ["Name"] = agent["Name"], ["SpName"] = agent["SpName"], ["SpCode"] = agent["SpCode"], ["Hotline"] = agent["Hotline"] };
            };
            #endregion
            RegisterEnterpriseActions();
            RegisterServiceActions();
        }

        private static string Required(string value, string message)
        {
            if (string.IsNullOrWhiteSpace(value)) throw new StubError(message);
            return value;
        }

        private JObject FindOrCreateUser(string key, string value)
        {
            var user = Find("Users", key, value);
            if (user == null)
            {
                int no = List("Users").Count + 1;
                user = new JObject
                {
                    ["Id"] = NewId(),
                    ["Code"] = "C" + no.ToString("D5"),
                    ["Name"] = "用户" + no,
                    ["Nickname"] = "用户" + no,
                    ["Phone"] = "",
                    ["EnId"] = "",
                    ["State"] = 1,
                    ["TryCount"] = Data["DefaultTryCount"],
                    [key] = value
                };
                List("Users").Add(user);
            }
            return user;
        }

        /// <summary>
        /// Answers the user and gives the client its token in the Token header.
        /// </summary>
        private JObject SignIn(ApiRequest r, JObject user)
        {
            r.Response.Headers["Token"] = NewToken(user);
            return UserView(user);
        }

        private JObject UserView(JObject user)
        {
            var view = (JObject)user.DeepClone();
            var en = Find("Enterprises", "Id", (string)user["EnId"]);
            view["EnName"] = en == null ? "" : en["Name"];
            view.Remove("SoftCode");
            return view;
        }

        private IEnumerable<JObject> LiveBalances(string enId, int buyType)
        {
            return Items("Balances").Where(b => (string)b["EID"] == enId && (int)b["BuyType"] == buyType && (DateTime)b["ExpiryDate"] > DateTime.Now);
        }

        /// <summary>
        /// The enterprise with its purchase state from its balances: time (1) while a user-count
        /// balance is in force, else count (0) with the remaining count.
        /// </summary>
        private JObject EnView(JObject en)
        {
            var view = (JObject)en.DeepClone();
            var time = LiveBalances((string)en["Id"], 1).ToList();
            view["BuyType"] = time.Any() ? 1 : 0;
            view["Remaincount"] = LiveBalances((string)en["Id"], 0).Sum(b => (int)b["Count"]);
            view["Usercount"] = time.Sum(b => (int)b["Count"]);
            view["Expirationdate"] = time.Any() ? time.Max(b => (DateTime)b["ExpiryDate"]) : (DateTime)en["CreateDate"];
            return view;
        }
    }
}
