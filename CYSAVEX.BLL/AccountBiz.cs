/*
 * Wraps remote calls for client configuration, customer and enterprise account data, enterprise
 * membership (create, search, join, quit, audit), balances, service-provider lookup and robot
 * replies. Every method passes a pair of route strings and a request object to
 * SendApi.HttpPostRequestFunc. It then writes an access entry through LogHelper.WriteParmLog and
 * returns the ApiResult unchanged. The class keeps no fields, so the methods share no state.
 */
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using CYSAVEX.Model.Enum;
using CYSAVEX.MelvoTor.Model;
using System.Collections.Generic;

namespace CYSAVEX.BLL
{
    /// <summary>
    /// Because there are no fields, one instance can be reused for any number of calls, or a new
    /// one created for each call.
    /// </summary>
    public class AccountBiz
    {
        /// <summary>
        /// 获取客户端配置信息
        /// </summary>
        /// <returns></returns>
        public ApiResult<AppConfigParam> GetAppConfigInfo()
        {
            // The log entry is written only after SendApi returns. If the call throws, no access
            // entry is recorded; a failed ApiResult is still logged and returned as is.
            var ret = SendApi.HttpPostRequestFunc<AppConfigParam>("Other", "APPClientConfig", null);

            LogHelper.WriteParmLog("智能客服客户端获取配置信息", "智能客服客户端获取配置信息", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// 获取客户信息
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public ApiResult<EnterpriseRetParam> GetClientInfo(string userid)
        {
            // Only this method checks its input. A null, empty or whitespace-only id gives a
            // failed result with no remote call and no log entry, while the other id-taking
            // methods wrap the value in RequestParam unchecked.
            if (string.IsNullOrWhiteSpace(userid)) return new ApiResult<EnterpriseRetParam> { Success = false, Message = "传入参数为空" };

            RequestParam param = new RequestParam(userid);
            var ret = SendApi.HttpPostRequestFunc<EnterpriseRetParam>("ClientUser", "GetClient", param);

            // Logs the bare id string instead of the RequestParam wrapper, unlike most methods
            // below.
            LogHelper.WriteParmLog(userid, "智能客服客户端获取客户信息", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// 获取用户或企业信息
        /// </summary>
        /// <returns></returns>
        public ApiResult<UserOrEnInfo> GetUserOrEnInfo()
        {
            // Takes no id, unlike GetClientInfo, so the caller cannot choose here which user or
            // enterprise is looked up.
            var ret = SendApi.HttpPostRequestFunc<UserOrEnInfo>("ClientUser", "GetUserOrEnInfo", null);

            LogHelper.WriteParmLog("智能客服客户端获取用户信息", "智能客服客户端获取用户信息", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// Sends the caller's UpdateClientParam unchanged and logs that same object. The payload
        /// comes back in the same EnterpriseRetParam shape as GetClientInfo.
        /// </summary>
        public ApiResult<EnterpriseRetParam> UpdateClientInfo(UpdateClientParam param)
        {
            var ret = SendApi.HttpPostRequestFunc<EnterpriseRetParam>("ClientUser", "AlterClientUser", param);

            LogHelper.WriteParmLog(param, "智能客服客户端修改客户信息", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// userid is wrapped without a blank check, so an empty id is still sent. The bool payload
        /// is separate from the result's Success flag, so callers must read both.
        /// </summary>
        public ApiResult<bool> CheckAuditUsers(string userid)
        {
            RequestParam param = new RequestParam(userid);
            var ret = SendApi.HttpPostRequestFunc<bool>("ClientUser", "CheckAuditUsers", param);

            LogHelper.WriteParmLog(param, "智能客服客户端获取需要审核的用户", LogHelper.LogType.Access);
            return ret;
        }

        public ApiResult<List<EnListRetParam>> GetUserAllEnList(string userid)
        {
            RequestParam param = new RequestParam(userid);
            var ret = SendApi.HttpPostRequestFunc<List<EnListRetParam>>("ClientUser", "GetUserAllEnList", param);

            LogHelper.WriteParmLog(param, "智能客服客户端获取加入企业列表", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// The caller builds CmsAuditOptParam; nothing is checked or filled in here before sending.
        /// </summary>
        public ApiResult<bool> AuditJoinOpt(CmsAuditOptParam param)
        {
            var ret = SendApi.HttpPostRequestFunc<bool>("ClientUser", "AuditJoinOpt", param);

            LogHelper.WriteParmLog(param, "智能客服客户端获取加入企业列表", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// The key wrapped here is an enterprise id, not a user id, though it travels in the same
        /// RequestParam type.
        /// </summary>
        public ApiResult<List<EnterpriseUserParam>> GetAllEnterpriseUsers(string eid)
        {
            RequestParam param = new RequestParam(eid);
            var ret = SendApi.HttpPostRequestFunc<List<EnterpriseUserParam>>("ClientUser", "GetAllEnterpriseUsers", param);

            LogHelper.WriteParmLog(param, "智能客服客户端获取加入企业的用户", LogHelper.LogType.Access);
            return ret;
        }

        public ApiResult<List<EnBalanceRetParam>> GetUserBalanceList(string userid)
        {
            RequestParam param = new RequestParam(userid);
            var ret = SendApi.HttpPostRequestFunc<List<EnBalanceRetParam>>("ClientUser", "GetUserBalanceList", param);

            LogHelper.WriteParmLog(param, "智能客服客户端当前企业余额列表", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// Like GetClientInfo, this logs the bare spcode string rather than the RequestParam.
        /// </summary>
        public ApiResult<SpRetParam> GetSpInfoByCode(string spcode)
        {
            RequestParam param = new RequestParam(spcode);
            var ret = SendApi.HttpPostRequestFunc<SpRetParam>("ClientUser", "GetSpInfoByCode", param);

            LogHelper.WriteParmLog(spcode, "智能客服客户端获取服务商信息", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// This is the first enterprise-creation step and returns a CreateEnRetParam. Step 2 below
        /// sends the same CreateEnterpriseParam type but gets only a bool back.
        /// </summary>
        public ApiResult<CreateEnRetParam> CreateEnterprise(CreateEnterpriseParam param)
        {
            var ret = SendApi.HttpPostRequestFunc<CreateEnRetParam>("ClientUser", "CreateEnterpriseInfo_v1202", param);

            LogHelper.WriteParmLog(param, "智能客服创建企业信息", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// Per its log label, this step links to or directly joins an enterprise. Because it reuses
        /// CreateEnterpriseParam, the caller fills whichever fields that server action reads.
        /// </summary>
        public ApiResult<bool> CreateEnterprise_Step2(CreateEnterpriseParam param)
        {
            var ret = SendApi.HttpPostRequestFunc<bool>("ClientUser", "CreateEnterpriseInfo_Step2_v1202", param);

            LogHelper.WriteParmLog(param, "智能客服关联企业或者直接加入企业", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// Looks up an enterprise by code through the server action GetEnInfoByCode, whatever the
        /// method is named.
        /// </summary>
        public ApiResult<EnInfoRetParam> SearchEnInfo(string code)
        {
            RequestParam param = new RequestParam(code);
            var ret = SendApi.HttpPostRequestFunc<EnInfoRetParam>("ClientUser", "GetEnInfoByCode", param);

            LogHelper.WriteParmLog(param, "智能客服客户端获取企业信息", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// Returns a string payload instead of a bool, so the outcome is judged from the ApiResult
        /// plus the text the server sends back.
        /// </summary>
        public ApiResult<string> JoinEnterprise(JoinEnParam param)
        {
            var ret = SendApi.HttpPostRequestFunc<string>("ClientUser", "JoinEnterprise", param);

            LogHelper.WriteParmLog(param, "智能客服客户端加入指定企业", LogHelper.LogType.Access);
            return ret;
        }

        public ApiResult<bool> QuitEnterprise(QuitEnterpriseModel param)
        {
            var ret = SendApi.HttpPostRequestFunc<bool>("ClientUser", "QuitEnterprise", param);

            LogHelper.WriteParmLog(param, "智能客服客户端退出指定企业", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// Asks the server whether this user's requests may reach the interfaces. The answer is not
        /// acted on here, so callers must check both Success and the bool.
        /// </summary>
        public ApiResult<bool> AuthRequestLegal(string userid)
        {
            RequestParam param = new RequestParam(userid);
            var ret = SendApi.HttpPostRequestFunc<bool>("ClientUser", "AllowInto", param);

            LogHelper.WriteParmLog(param, "验证用户侧请求是否允许接入接口", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// 智能机器人应答
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ApiResult<RobotRetParam> RobotRequestInfo(RobotRequestParam param)
        {
            // The overload is chosen at compile time by parameter type: RobotRequestParam goes to
            // RobotRequest and yields RobotRetParam. Both overloads log under the same label.
            var ret = SendApi.HttpPostRequestFunc<RobotRetParam>("Message", "RobotRequest", param);

            LogHelper.WriteParmLog(param, "智能机器人应答接口", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// 智能机器人应答(阿里api版本)
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ApiResult<ChatResponse> RobotRequestInfo(AliRobotRequestParam param)
        {
            // AliRobotRequestParam targets AliyunRobotRequest and yields a ChatResponse instead of
            // a RobotRetParam.
            var ret = SendApi.HttpPostRequestFunc<ChatResponse>("Message", "AliyunRobotRequest", param);

            LogHelper.WriteParmLog(param, "智能机器人应答接口", LogHelper.LogType.Access);
            return ret;
        }
    }
}
