// Part of the server stand-in (see ServerHost.cs): the robot (answers from robot.json), the file
// storage credentials, the service queue and the agent side, remote-desktop parameters and the
// back-to-back call (telephony is a device: the call is only recorded).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CYSAVEX.ServerStub
{
    public partial class ServerHost
    {
        private void RegisterServiceActions()
        {
            #region 机器人
            actions["Message/AliyunRobotRequest"] = r =>
            {
                string sender = r.Str("SenderId") ?? "", session;
                if (!robotSessions.TryGetValue(sender, out session) || session != r.Str("SessionId"))
                    robotSessions[sender] = session = NewId();
                var matches = Match(r.Str("Text"));
                var chosen = Find("Knowledge", "Id", r.Str("KnowledgeId"));
                if (chosen != null)
                    matches.Insert(0, chosen);
                var message = matches.Count == 0
                    ? new JObject { ["Type"] = "Text", ["Text"] = new JObject { ["Content"] = "抱歉，没有找到相关答案，您可以转人工客服。" } }
                    : new JObject
                    {
                        ["Type"] = "Knowledge",
                        ["Knowledge"] = matches[0],
                        ["Recommends"] = new JArray(matches.Skip(1).Take(3).Select(k => new JObject { ["KnowledgeId"] = k["Id"], ["Title"] = k["Title"] }))
                    };
                return new JObject { ["RequestId"] = NewId(), ["Tag"] = r.Str("Tag"), ["MessageId"] = NewId(), ["SessionId"] = session, ["Messages"] = new JArray(message) };
            };
            actions["Message/RobotRequest"] = r =>
            {
                string question = r.Str("question") ?? "";
                return new JObject
                {
                    ["question"] = question,
                    ["request_id"] = NewId(),
                    ["answers"] = new JArray(Match(question).Take(3).Select(k => new JObject
                    {
                        ["score"] = (string)k["Title"] == question ? 1.0 : Score(question, (string)k["Title"]),
                        ["qa_pair_id"] = k["Id"], ["st_question"] = k["Title"], ["answer"] = k["Summary"], ["link"] = ""
                    }))
                };
            };
            #endregion

            #region 文件存储
            actions["VisitAliApi/GetAssumeRole"] = r =>
            {
                string token = NewId();
                storageTokens.Add(token);
                // The storage PUT checks only the SecurityToken. The AccessKeyID and
                // AccessKeySecret are random and never checked. Alibaba Cloud OSS differs: it also
                // requires each request to be signed with the access key secret.
                return new JObject { ["Id"] = NewId(), ["EndPoint"] = BaseUrl + "/oss", ["BucketName"] = "cysavex", ["AccessKeyID"] = "STS." + NewId(), ["AccessKeySecret"] = NewId(), ["SecurityToken"] = token };
            };
            actions["VisitAliApi/GetFileOssDownloadUrl"] = r =>
            {
                if (!objects.ContainsKey("cysavex/" + r.Param))
                    throw new StubError("文件不存在");
                return BaseUrl + "/oss/cysavex/" + string.Join("/", r.Param.Split('/').Select(Uri.EscapeDataString));
            };
            #endregion

            #region 排队与坐席
            actions["ClientUser/AllowInto"] = r => AllowInto(Need(Find("Users", "Id", r.Param), "客户不存在"));
            actions["ClientUser/IntoQueue"] = r =>
            {
                var user = r.NeedUser();
                if (!Items("Agents").Any(a => Router.IsOnline((string)a["AgentId"])))
                    return false;
                if (!queue.Contains((string)user["Id"]))
                    queue.Add((string)user["Id"]);
                handedOn.Remove((string)user["Id"]); // a new request is a new service
                return true;
            };
            actions["ClientUser/LeaveQueue"] = r =>
            {
                string id = (string)r.NeedUser()["Id"];
                queue.Remove(id);
                foreach (var waiting in transfers.Values)
                    waiting.Remove(id);
                handedOn.Remove(id);
                return "ok";
            };
            actions["ClientUser/QueryLength"] = r => queue.Count;
            actions["Seat/QueryLength"] = r => queue.Count;
            actions["Seat/ServiceNext"] = r =>
            {
                var agent = r.NeedAgent();
                List<string> own;
                transfers.TryGetValue((string)agent["AgentId"], out own);
                var waiting = own != null && own.Count > 0 ? own : queue;
                if (waiting.Count == 0)
                    throw new StubError("暂无排队客户");
                var user = Find("Users", "Id", waiting[0]);
                waiting.RemoveAt(0);
                // The record of this service, whose id the agent's program sends to the customer
                // for the rating; its details stay empty.
                var records = List("Records");
                records.Add(new JObject
                {
                    ["ServiceRecordId"] = NewId(), ["SeatId"] = agent["AgentId"], ["ClientUserId"] = user["Id"], ["ServiceCode"] = "S" + (records.Count + 1).ToString("D4"),
                    ["SeatName"] = agent["Name"], ["ServeiceType"] = 0, ["Score"] = 0, ["Message"] = "", ["BeginDateTime"] = DateTime.Now, ["EndDateTime"] = DateTime.Now
                });
                return new JObject
                {
                    ["UserInfo"] = UserView(user),
                    // A customer handed on by a transfer was charged when the service began.
                    ["ExpenseResult"] = handedOn.Remove((string)user["Id"]) || Charge(user),
                    ["ServiceRecords"] = new JArray(Items("Records").Where(p => (string)p["ClientUserId"] == (string)user["Id"]))
                };
            };
            actions["Seat/TransferInfoList"] = r => Items("Sps").Select(sp => new JObject
            {
                ["CompanyId"] = sp["id"], ["CompanyName"] = sp["name"], ["CompanyNickame"] = sp["nickname"], ["GroupId"] = sp["code"],
                ["SeatInfos"] = new JArray(Items("Agents").Where(a => (string)a["SpCode"] == (string)sp["code"] && a != r.NeedAgent())
                    .Select(a => new JObject { ["SeatId"] = a["AgentId"], ["SeatName"] = a["Name"] }))
            }).ToList();
            actions["Seat/TransferSeat"] = r =>
            {
                r.NeedAgent();
                string seat = (string)Need(Find("Agents", "AgentId", r.Str("SeatId")), "坐席不存在")["AgentId"];
                if (!transfers.ContainsKey(seat))
                    transfers[seat] = new List<string>();
                string id = (string)Need(Find("Users", "Id", r.Str("ClientUserId")), "客户不存在")["Id"];
                transfers[seat].Add(id);
                handedOn.Add(id);
                return true;
            };
            actions["Seat/TransferHeadOffice"] = r =>
            {
                r.NeedAgent();
                string id = (string)Need(Find("Users", "Id", r.Param), "客户不存在")["Id"];
                queue.Insert(0, id);
                handedOn.Add(id);
                return true;
            };
            actions["Seat/SeatLogout"] = r =>
            {
                transfers.Remove((string)r.NeedAgent()["AgentId"]);
                return "ok";
            };
            #endregion

            #region 远程与语音
            actions["Message/RdpParam"] = r => Data["Rdp"];
            actions["Message/CallNumber"] = r =>
            {
                if (string.IsNullOrWhiteSpace(r.Str("Caller")) || string.IsNullOrWhiteSpace(r.Str("Callee")))
                    throw new StubError("主叫或被叫号码为空");
                Calls.Add((JObject)r.Body);
                return "ok";
            };
            #endregion
        }

        /// <summary>
        /// Allowed while the user's enterprise has a user-count balance in force or count left,
        /// or the user has trial uses left.
        /// </summary>
        private bool AllowInto(JObject user)
        {
            string enId = (string)user["EnId"];
            return LiveBalances(enId, 1).Any() || LiveBalances(enId, 0).Any(b => (int)b["Count"] > 0) || (int)user["TryCount"] > 0;
        }

        /// <summary>
        /// A service that starts uses one count of the oldest count balance, or one trial use;
        /// a user-count balance in force costs nothing. False when nothing is left.
        /// </summary>
        private bool Charge(JObject user)
        {
            string enId = (string)user["EnId"];
            if (LiveBalances(enId, 1).Any())
                return true;
            var balance = LiveBalances(enId, 0).Where(b => (int)b["Count"] > 0).OrderBy(b => (DateTime)b["CreateDate"]).FirstOrDefault();
            if (balance != null)
                balance["Count"] = (int)balance["Count"] - 1;
            else if ((int)user["TryCount"] > 0)
                user["TryCount"] = (int)user["TryCount"] - 1;
            else
                return false;
            return true;
        }

        /// <summary>
        /// Knowledge ordered by how many of the question's character pairs each title holds;
        /// titles that share none are left out.
        /// </summary>
        private List<JObject> Match(string question)
        {
            return Items("Knowledge").Select(k => new { k, score = Score(question ?? "", (string)k["Title"]) })
                .Where(p => p.score > 0).OrderByDescending(p => p.score).Select(p => p.k).ToList();
        }

        private static double Score(string question, string title)
        {
            Func<string, HashSet<string>> pairs = text => new HashSet<string>(Enumerable.Range(0, Math.Max(0, text.Length - 1)).Select(i => text.Substring(i, 2)));
            var wanted = pairs(title);
            return wanted.Count == 0 ? 0 : wanted.Intersect(pairs(question)).Count() / (double)wanted.Count;
        }
    }
}
