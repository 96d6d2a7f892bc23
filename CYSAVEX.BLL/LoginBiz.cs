/*
 * Performs client login through SendApi.CLoginHttpPostRequestFunc for WeChat code login, WeChat
 * auto-login by OpenId and login handed over from another in-house program, logging each attempt
 * afterwards.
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
    public class LoginBiz
    {
        #region 微信登录

        /// <summary>
        /// 微信登录
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ApiResult<LoginRetParam> WeChatLogin(LoginParam param)
        {
            // A unique code from GlobalUtility is sent only when WxBind is set; otherwise the last
            // slot gets an empty string.
            string uniqueCode = param.WxBind ? GlobalUtility.GetUniqueCode() : string.Empty;
            var ret = SendApi.CLoginHttpPostRequestFunc<LoginRetParam>(LoginEnum.WeChat, param.WxCode, string.Empty, param.InitServiceId, uniqueCode);

            LogHelper.WriteParmLog(param, "智能客服客户端微信登录", LogHelper.LogType.Access);
            return ret;
        }

        /// <summary>
        /// 微信自动登录
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ApiResult<LoginRetParam> WeChatAutoLogin(LoginParam param)
        {
            // Auto-login always sends the unique code. The OpenId takes the first credential slot
            // in place of the WeChat code.
            string uniqueCode = GlobalUtility.GetUniqueCode();
            var ret = SendApi.CLoginHttpPostRequestFunc<LoginRetParam>(LoginEnum.AutoWeChat, param.OpenId, string.Empty, param.InitServiceId, uniqueCode);

            LogHelper.WriteParmLog(param, "智能客服客户端微信自动登录", LogHelper.LogType.Access);
            return ret;
        }
        #endregion

        #region 账号登录

        /// <summary>
        /// 账号登录
        /// </summary>
        /// <returns></returns>
        public ApiResult<LoginRetParam> LoginByAccount(string accountNumber, string password, string initid)
        {
            return null;

        }

        #endregion

        #region 内部软件跳转登录

        /// <summary>
        /// 内部软件跳转登录
        /// </summary>
        /// <returns></returns>
        public static ApiResult<LoginRetParam> OpenLoginOrRegister(SoftType softType, string uniqueCode)
        {
            // The argument slots differ from the WeChat calls: softType's enum member name (from
            // ToString) goes first and the caller's uniqueCode second. The initial service id and
            // the last slot are both empty.
            var ret = SendApi.CLoginHttpPostRequestFunc<LoginRetParam>(LoginEnum.OpenSoft, softType.ToString(), uniqueCode, string.Empty, "");

            // There is no request object here, so an anonymous object holding both inputs is
            // logged instead.
            LogHelper.WriteParmLog(new { SoftType = softType, UniqueCode = uniqueCode }, "智能客服客户端内部软件跳转登录", LogHelper.LogType.Access);

            return ret;
        }
        #endregion
    }
}
