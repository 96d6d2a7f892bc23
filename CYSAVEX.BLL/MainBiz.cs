/*
 * Wraps remote calls for customer and agent display info, temporary OSS credentials and file
 * download URLs, SMS verification codes, paged service records with their details, and score
 * changes. Each method passes route strings and a request to SendApi.HttpPostRequestFunc, logs the
 * request and returns the ApiResult unchanged. The two paging methods first pack their arguments
 * into a PageParam.
 */
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Common.WinCom;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using CYSAVEX.Model.Enum;

namespace CYSAVEX.BLL
{
    public class MainBiz
    {
        /// <summary>
        /// 获取客户信息(个人用户or企业用户)
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ApiResult<CustInfoRetParam> GetCustInfoById(RequestParam param)
        {
            // This uses the same action name as GetAgentInfoById. Only the first route string,
            // ClientUser or Seat, decides whether customer or agent info comes back.
            var ret = SendApi.HttpPostRequestFunc<CustInfoRetParam>("ClientUser", "GetShowInfo", param);

            LogHelper.WriteParmLog(param, "获取客户信息接口", LogHelper.LogType.Access);

            return ret;
        }
        /// <summary>
        /// 获取坐席信息接口
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ApiResult<AgentRetParam> GetAgentInfoById(RequestParam param)
        {
            var ret = SendApi.HttpPostRequestFunc<AgentRetParam>("Seat", "GetShowInfo", param);

            LogHelper.WriteParmLog(param, "获取坐席信息接口", LogHelper.LogType.Access);

            return ret;
        }

        /// <summary>
        /// 获取OSS临时授权
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ApiResult<BucketRetParam> GetSTS(BucketParam param)
        {
            // Asks for temporary credentials for the bucket described by BucketParam. Nothing is
            // cached here, so every call goes to the server again.
            var ret = SendApi.HttpPostRequestFunc<BucketRetParam>("VisitAliApi", "GetAssumeRole", param);

            LogHelper.WriteParmLog(param, "获取OSS临时授权接口", LogHelper.LogType.Access);

            return ret;
        }

        public ApiResult<string> GetFileOssUrl(RequestParam param)
        {
            // The download URL comes back as a plain string and is returned without any checking.
            var ret = SendApi.HttpPostRequestFunc<string>("VisitAliApi", "GetFileOssDownloadUrl", param);

            LogHelper.WriteParmLog(param, "获取OSS文件下载地址接口", LogHelper.LogType.Access);

            return ret;
        }

        public ApiResult<string> GetVerifyCode(string phoneNum)
        {
            RequestParam param = new RequestParam(phoneNum);
            var ret = SendApi.HttpPostRequestFunc<string>("Other", "SendValidCodeApi", param);

            // Logs the bare phone number rather than the RequestParam that was sent.
            LogHelper.WriteParmLog(phoneNum, "智能客服客户端获取验证码", LogHelper.LogType.Access);
            return ret;
        }

        public ApiResult<PageReturnParam<ServiceRecordModel>> GetRecords(int pageIndex, int pageSize, RecordQueryParam queryParam)
        {
            // pageIndex and pageSize are copied without range checks, so zero or negative values
            // reach the server. For example, arguments 2 and 20 are sent as PageIndex 2 and
            // PageSize 20 alongside the filter.
            PageParam<RecordQueryParam> param = new PageParam<RecordQueryParam>();
            param.PageIndex = pageIndex;
            param.PageSize = pageSize;
            param.QueryFilter = queryParam;
            var ret = SendApi.HttpPostRequestFunc<PageReturnParam<ServiceRecordModel>>("ClientUser", "GetRecords", param);

            LogHelper.WriteParmLog(param, "智能客服客户端获取聊天记录列表", LogHelper.LogType.Access);
            return ret;
        }

        public ApiResult<PageReturnParam<ServiceRecordDetailModel>> GetRecordDetails(int pageIndex, int pageSize, string serviceRecordId)
        {
            // Uses the same paging wrapper as GetRecords, but the filter is just the service
            // record id string.
            PageParam<string> param = new PageParam<string>();
            param.PageIndex = pageIndex;
            param.PageSize = pageSize;
            param.QueryFilter = serviceRecordId;
            var ret = SendApi.HttpPostRequestFunc<PageReturnParam<ServiceRecordDetailModel>>("ClientUser", "GetRecordDetails", param);

            LogHelper.WriteParmLog(param, "智能客服客户端获取聊天记录详情", LogHelper.LogType.Access);
            return ret;
        }

        public ApiResult<bool> AlterScore(AlterScoreParam param)
        {
            // Sends AlterScoreParam unchanged; the result carries only a bool, not the updated
            // record.
            var ret = SendApi.HttpPostRequestFunc<bool>("ClientUser", "AlterScore", param);

            LogHelper.WriteParmLog(param, "修改服务记录评分", LogHelper.LogType.Access);
            return ret;
        }
    }
}
