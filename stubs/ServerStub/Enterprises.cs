// Part of the server stand-in (see ServerHost.cs): enterprises and their members, balances,
// service records and verify codes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CYSAVEX.ServerStub
{
    public partial class ServerHost
    {
        private void RegisterEnterpriseActions()
        {
            actions["ClientUser/GetUserAllEnList"] = r => Items("Members")
                .Where(m => (string)m["UserId"] == r.Param && (int)m["State"] >= 0)
                .Select(m =>
                {
                    var en = Find("Enterprises", "Id", (string)m["EnterpriseID"]);
                    return new JObject
                    {
                        ["UserEnMapID"] = m["ID"], ["ID"] = en["Id"], ["Code"] = en["Code"], ["Name"] = en["Name"],
                        ["State"] = m["State"], ["IsManager"] = m["IsManager"], ["LinkMan"] = en["Linkman"], ["Phone"] = en["Phone"],
                        ["CreateDate"] = m["CreateDate"], ["ServiceName"] = en["Agentname"], ["ServiceCode"] = en["Agentnumber"]
                    };
                }).ToList();
            actions["ClientUser/GetAllEnterpriseUsers"] = r => Items("Members")
                .Where(m => (string)m["EnterpriseID"] == r.Param && (int)m["IsManager"] == 0 && (int)m["State"] >= 0)
                .Select(MemberView).ToList();
            actions["ClientUser/CheckAuditUsers"] = r => ManagedEnterprises(r.Param)
                .Any(enId => Items("Members").Any(m => (string)m["EnterpriseID"] == enId && (int)m["State"] == 0));
            actions["ClientUser/AuditJoinOpt"] = r =>
            {
                var member = Need(Find("Members", "ID", r.Str("OptId")), "审核的成员不存在");
                if (!ManagedEnterprises((string)r.NeedUser()["Id"]).Contains((string)member["EnterpriseID"]))
                    throw new StubError("只有企业管理员可以审核成员");
                var user = Find("Users", "Id", (string)member["UserId"]);
                switch ((int)r.Body["OptType"])
                {
                    case 1:
                        member["State"] = 1;
                        if (string.IsNullOrEmpty((string)user["EnId"])) user["EnId"] = member["EnterpriseID"];
                        break;
                    case 2:
                        member["State"] = -1;
                        break;
                    case -1:
                        member.Remove();
                        if ((string)user["EnId"] == (string)member["EnterpriseID"]) user["EnId"] = "";
                        break;
                    default:
                        throw new StubError("审核操作类型错误");
                }
                return true;
            };
            actions["ClientUser/JoinEnterprise"] = r =>
            {
                var en = Need(Find("Enterprises", "Id", r.Str("EnId")), "企业不存在");
                Join(en, Need(Find("Users", "Id", r.Str("UserId")), "客户不存在"), r.Str("ValidInfo"));
                return "申请已发送，等待企业管理员审核";
            };
            actions["ClientUser/QuitEnterprise"] = r =>
            {
                var member = Items("Members").FirstOrDefault(m => (string)m["EnterpriseID"] == r.Str("EnId") && (string)m["UserId"] == r.Str("UserId") && (int)m["IsManager"] == 0);
                Need(member, "未加入该企业").Remove();
                var user = Find("Users", "Id", r.Str("UserId"));
                if ((string)user["EnId"] == r.Str("EnId")) user["EnId"] = "";
                return true;
            };
            actions["ClientUser/GetEnInfoByCode"] = r =>
            {
                var en = Need(Find("Enterprises", "Code", r.Param), "企业编号不存在");
                return new JObject { ["Id"] = en["Id"], ["Code"] = en["Code"], ["Name"] = en["Name"], ["CreateDate"] = en["CreateDate"] };
            };
            actions["ClientUser/GetSpInfoByCode"] = r => Need(Find("Sps", "code", r.Param), "服务商不存在");
            actions["ClientUser/CreateEnterpriseInfo_v1202"] = r =>
            {
                Required(r.Str("Name"), "企业名称为空");
                string phone = Required(r.Str("Phone"), "手机号码为空");
                var en = Find("Enterprises", "Phone", phone);
                if (en != null)
                {
                    var linked = Find("Customers", "Id", (string)en["ForeignId"]);
                    return new JObject { ["RetType"] = 2, ["EnId"] = en["Id"], ["EnName"] = en["Name"], ["CustId"] = en["ForeignId"], ["CustCode"] = linked == null ? null : linked["Code"], ["CustName"] = linked == null ? null : linked["Name"] };
                }
                var cust = Find("Customers", "Phone", phone);
                if (cust != null)
                    return new JObject { ["RetType"] = 1, ["CustId"] = cust["Id"], ["CustCode"] = cust["Code"], ["CustName"] = cust["Name"] };
                en = CreateEnterprise(r, null);
                return new JObject { ["RetType"] = 0, ["EnId"] = en["Id"], ["EnName"] = en["Name"] };
            };
            actions["ClientUser/CreateEnterpriseInfo_Step2_v1202"] = r =>
            {
                switch ((int)r.Body["RetType"])
                {
                    case 1:
                        CreateEnterprise(r, Need(Find("Customers", "Id", r.Str("CustId")), "客户不存在"));
                        return true;
                    case 2:
                        Join(Need(Find("Enterprises", "Id", r.Str("EnId")), "企业不存在"), r.NeedUser(), "创建企业时申请加入");
                        return true;
                    default:
                        throw new StubError("参数错误");
                }
            };
            actions["ClientUser/GetUserBalanceList"] = r =>
            {
                var user = Need(Find("Users", "Id", r.Param), "客户不存在");
                return Items("Balances").Where(b => (string)b["EID"] == (string)user["EnId"] && !string.IsNullOrEmpty((string)user["EnId"])).ToList();
            };
            actions["ClientUser/GetRecords"] = r =>
            {
                var filter = r.Body["QueryFilter"] as JObject ?? new JObject();
                string userId = ApiRequest.Str(filter, "UserId"), seat = ApiRequest.Str(filter, "SeatNickName");
                var records = Items("Records")
                    .Where(p => string.IsNullOrEmpty(userId) || (string)p["ClientUserId"] == userId)
                    .Where(p => string.IsNullOrEmpty(seat) || ((string)p["SeatName"]).Contains(seat))
                    .Where(p => filter["BeginTime"] == null || filter["BeginTime"].Type == JTokenType.Null || (DateTime)p["BeginDateTime"] >= (DateTime)filter["BeginTime"])
                    .Where(p => filter["EndTime"] == null || filter["EndTime"].Type == JTokenType.Null || (DateTime)p["BeginDateTime"] <= (DateTime)filter["EndTime"])
                    .OrderByDescending(p => (DateTime)p["EndDateTime"]);
                return Page(r, records);
            };
            actions["ClientUser/GetRecordDetails"] = r => Page(r, Items("RecordDetails")
                .Where(p => (string)p["ServiceRecordId"] == r.Str("QueryFilter"))
                .OrderBy(p => (DateTime)p["ReceiptDate"]));
            actions["ClientUser/AlterScore"] = r =>
            {
                Need(Find("Records", "ServiceRecordId", r.Str("ServeRecordId")), "服务记录不存在")["Score"] = r.Body["Score"];
                return true;
            };
            actions["Other/SendValidCodeApi"] = r =>
            {
                string phone = r.Param ?? "";
                if (!Regex.IsMatch(phone, @"^1\d{10}$"))
                    throw new StubError("手机号码格式错误");
                string code = ValidCodes[phone] = random.Next(100000, 1000000).ToString();
                // The "SMS" reaches the user on the stand-in's console.
                Console.WriteLine("短信验证码 " + phone + "：" + code);
                return code;
            };
        }

        /// <summary>
        /// Ids of the enterprises that the user manages.
        /// </summary>
        private List<string> ManagedEnterprises(string userId)
        {
            return Items("Members").Where(m => (string)m["UserId"] == userId && (int)m["IsManager"] == 1 && (int)m["State"] == 1)
                .Select(m => (string)m["EnterpriseID"]).ToList();
        }

        private JObject MemberView(JObject member)
        {
            var view = (JObject)member.DeepClone();
            var user = Find("Users", "Id", (string)member["UserId"]);
            view["UserName"] = user["Name"];
            view["Phone"] = user["Phone"];
            return view;
        }

        /// <summary>
        /// Adds the user as a member waiting for review; a rejected request may be sent again.
        /// </summary>
        private void Join(JObject en, JObject user, string validInfo)
        {
            var member = Items("Members").FirstOrDefault(m => (string)m["EnterpriseID"] == (string)en["Id"] && (string)m["UserId"] == (string)user["Id"]);
            if (member != null && (int)member["State"] >= 0)
                throw new StubError("已加入该企业或正在审核中");
            if (member == null)
                List("Members").Add(member = new JObject { ["ID"] = NewId(), ["EnterpriseID"] = en["Id"], ["UserId"] = user["Id"], ["IsManager"] = 0 });
            member["State"] = 0;
            member["CreateDate"] = DateTime.Now;
            member["VerifyMsg"] = validInfo ?? "";
        }

        /// <summary>
        /// Creates the enterprise with its creator as manager, linked to a customer when one is
        /// given; a creator without an enterprise gets the new one.
        /// </summary>
        private JObject CreateEnterprise(ApiRequest r, JObject customer)
        {
            var creator = string.IsNullOrEmpty(r.Str("CreatorId")) ? r.NeedUser() : Need(Find("Users", "Id", r.Str("CreatorId")), "创建人不存在");
            var sp = Find("Sps", "code", r.Str("AgentNumber"));
            var en = new JObject
            {
                ["Id"] = NewId(), ["Name"] = r.Str("Name"), ["Code"] = "E" + (List("Enterprises").Count + 1).ToString("D5"),
                ["Linkman"] = r.Str("LinkMan"), ["Phone"] = r.Str("Phone"), ["SpId"] = sp == null ? "" : sp["id"],
                ["Agentnumber"] = r.Str("AgentNumber"), ["Agentname"] = r.Str("AgentName"), ["State"] = 1, ["isdelete"] = 0,
                ["ForeignId"] = customer == null ? "" : customer["Id"], ["CreateDate"] = DateTime.Now
            };
            List("Enterprises").Add(en);
            List("Members").Add(new JObject { ["ID"] = NewId(), ["EnterpriseID"] = en["Id"], ["UserId"] = creator["Id"], ["State"] = 1, ["IsManager"] = 1, ["CreateDate"] = DateTime.Now, ["VerifyMsg"] = "" });
            if (string.IsNullOrEmpty((string)creator["EnId"])) creator["EnId"] = en["Id"];
            return en;
        }

        /// <summary>
        /// One page (PageIndex from 1) of the items, with DataSize the total count.
        /// </summary>
        private JObject Page(ApiRequest r, IEnumerable<JObject> items)
        {
            int size = Math.Max(1, (int)r.Body["PageSize"]), index = Math.Max(1, (int)r.Body["PageIndex"]);
            var all = items.ToList();
            return new JObject
            {
                ["PageSize"] = size,
                ["PageIndex"] = index,
                ["DataSize"] = all.Count,
                ["PageData"] = new JArray(all.Skip((index - 1) * size).Take(size))
            };
        }
    }
}
