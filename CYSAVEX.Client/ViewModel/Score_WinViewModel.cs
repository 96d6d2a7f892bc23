using System.Windows;
using CYSAVEX.BLL;
using CYSAVEX.Common.Cache;
using CYSAVEX.Model.ApiRequestParam;
using GalaSoft.MvvmLight.Command;

namespace CYSAVEX.Client.ViewModel
{
    /// <summary>
    /// 服务评分：给刚结束的服务（坐席发来的服务记录Id）打1~5分
    /// </summary>
    public class Score_WinViewModel : BaseViewModel
    {
        public const string RecordIdCacheKey = "cysavex_client_servicerecordid";
        private readonly string serviceRecordId;
        private int score = 5;

        public int Score
        {
            get { return score; }
            set { score = value; RaisePropertyChanged("Score"); }
        }

        public RelayCommand<object> ScoreCommand { get; private set; }
        public RelayCommand SubmitCommand { get; private set; }
        public RelayCommand CloseCommand { get; private set; }

        public Score_WinViewModel(Window win) : base(win)
        {
            serviceRecordId = CacheHelper.GetCache(RecordIdCacheKey) as string;
            CacheHelper.RemoveCache(RecordIdCacheKey);
            ScoreCommand = new RelayCommand<object>(arg => Score = int.Parse(arg.ToString()));
            SubmitCommand = new RelayCommand(Submit);
            CloseCommand = new RelayCommand(CloseWindow);
        }

        private void Submit()
        {
            var ret = new MainBiz().AlterScore(new AlterScoreParam { ServeRecordId = serviceRecordId, Score = Score });
            if (!ret.Success || !ret.Result)
            {
                MessageBox.Show(string.IsNullOrWhiteSpace(ret.Message) ? "评价失败！" : ret.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            CloseWindow();
        }
    }
}
