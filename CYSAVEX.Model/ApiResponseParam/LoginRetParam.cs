/*
 * Serializable record of the logged-in user: identity, enterprise membership, contact details,
 * state, the phone-and-password pair and WeChat ids. InitId, SpName, EnId and EnName start as
 * empty strings, while the other strings stay null until set. UserOrEnInfo nests it as UserInfo.
 */
using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    [Serializable]
    public class LoginRetParam
    {
        public string Id { get; set; }

        //原业务系统Id
        public string InitId { get; set; } = string.Empty;
        public string AccountId { get; set; }
        public string Name { get; set; }

        public string Nickname { get; set; }
        //原服务商名称
        public string SpName { get; set; } = string.Empty;
        //所在企业
        public virtual string EnId { get; set; } = string.Empty;
        //所在企业名称
        public string EnName { get; set; } = string.Empty;

        public string NameSpell { get; set; }

        public string Phone { get; set; }

        public string Tag { get; set; }

        public int State { get; set; }

        public virtual int TryCount { get; set; }

        public virtual string Code
        {
            get;
            set;
        }

        //账户类型为手机号密码登录时使用
        public string AccountNumber { get; set; }
        //账户类型为手机号密码登录时使用
        public string Password { get; set; }

        public string WeChatOpenId { get; set; }

        public string WeChatUnionId { get; set; }

    }
}
