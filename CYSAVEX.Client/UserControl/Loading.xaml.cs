namespace CYSAVEX.Client.UserControl
{
    /// <summary>
    /// 加载中提示
    /// </summary>
    public partial class Loading
    {
        public Loading()
        {
            InitializeComponent();
        }
    }
}
