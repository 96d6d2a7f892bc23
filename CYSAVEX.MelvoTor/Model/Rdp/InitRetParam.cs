namespace CYSAVEX.MelvoTor.Model.Rdp
{
    /// <summary>
    /// 初始化返回体
    /// </summary>
    public class InitRetParam
    {
        /// <summary>
        /// 登陆类型，当logintype=License时，使用SDK内部的账号登陆，当logintype = UserPassword时，使用ID账号登陆，这时id和key参数必填。
        /// </summary>
        public LoginType logintype { get; set; } = LoginType.License;
        /// <summary>
        /// 远程ID账号或是主控端自己自定义部署的用户ID作为被控端ID唯一识别标识，在主控端自动下线或退出APP时或客户点击【结束服务】会生成一条服务记录。
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 远程ID账号的登陆密码
        /// </summary>
        public string key { get; set; }
    }
}
