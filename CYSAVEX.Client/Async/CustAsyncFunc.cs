using System;
using System.IO;
using CYSAVEX.BLL;
using CYSAVEX.Common.Aliyun;
using CYSAVEX.Common.Api;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;

namespace CYSAVEX.Client.Async
{
    /// <summary>
    /// 头像名片：客户与坐席信息，取不到时为null
    /// </summary>
    public class CustAsyncFunc
    {
        private readonly MainBiz mainBiz = new MainBiz();

        public AgentRetParam GetAgentInfo_Func(string agentId)
        {
            var ret = mainBiz.GetAgentInfoById(new RequestParam(agentId));
            return ret.Success ? ret.Result : null;
        }

        public CustInfoRetParam GetCustInfo_Func(string custId)
        {
            var ret = mainBiz.GetCustInfoById(new RequestParam(custId));
            return ret.Success ? ret.Result : null;
        }
    }

    /// <summary>
    /// 对话中的文件
    /// </summary>
    public static class DialogueAsyncFunc
    {
        /// <summary>
        /// 存储文件的下载地址；取不到时抛出异常，由调用方记为下载失败
        /// </summary>
        public static string GetFileOssUrl_Func(string ossFileName)
        {
            var ret = new MainBiz().GetFileOssUrl(new RequestParam(ossFileName));
            if (!ret.Success)
                throw new Exception(ret.Message);
            return ret.Result;
        }

        /// <summary>
        /// 用临时授权把本地文件上传到文件存储，返回存储的文件名；失败时抛出异常
        /// </summary>
        public static string UploadFile_Func(string localPath)
        {
            var sts = new MainBiz().GetSTS(new BucketParam());
            if (!sts.Success)
                throw new Exception(sts.Message);
            string ossFileName = "client/" + StaticData.LoginUser.Id + "/" + Guid.NewGuid().ToString("N") + Path.GetExtension(localPath);
            OssHelper.PutObject(sts.Result.EndPoint, sts.Result.BucketName, sts.Result.AccessKeyID, sts.Result.AccessKeySecret, sts.Result.SecurityToken, ossFileName, localPath);
            return ossFileName;
        }
    }
}
