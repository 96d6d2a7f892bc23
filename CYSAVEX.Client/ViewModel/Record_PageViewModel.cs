/*
 * Shows the logged-in user's service records between two dates, optionally filtered by seat
 * nickname, one page at a time from MainBiz. Initialize sets a default range of the last seven
 * days and loads page 1 before RegisterCommand creates the commands. Every command adjusts
 * PageIndex, PageSize or the filter and then calls LoadRecord, which builds its query from the
 * current property values, so each change must come before the reload. CheckRecordCommand opens a
 * modal details window only when two calls arrive within 300 ms.
 */
using CYSAVEX.BLL;
using CYSAVEX.Client.PromptWindow;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace CYSAVEX.Client.ViewModel
{
    public class Record_PageViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region 属性

        private ObservableCollection<ServiceRecordModel> lstServiceRecords;

        public ObservableCollection<ServiceRecordModel> LstServiceRecords
        {
            get { return lstServiceRecords; }
            set { this.lstServiceRecords = value; this.RaisePropertyChanged("LstServiceRecords"); }
        }

        /// <summary>
        /// Start of the range. LoadRecord passes it unchanged as the query's begin time.
        /// </summary>
        private DateTime beginDate;

        public DateTime BeginDate
        {
            get { return beginDate; }
            set
            {
                this.beginDate = value; this.RaisePropertyChanged("BeginDate");
            }

        }

        /// <summary>
        /// Last day of the range. LoadRecord widens it to the end of that day.
        /// </summary>
        private DateTime endDate;

        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                this.endDate = value; this.RaisePropertyChanged("EndDate");
            }
        }

        private int recordTotal;
        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordTotal { get { return recordTotal; } set { recordTotal = value; this.RaisePropertyChanged("RecordTotal"); } }

        private int selectedSize = 10;

        public int SelectedSize
        {
            get { return this.selectedSize; }
            set { this.selectedSize = value; this.RaisePropertyChanged("SelectedSize"); }
        }

        private int[] pageSizeSource = new int[] { 10, 15, 20, 30 };

        /// <summary>
        /// 每页条数下拉框数据源
        /// </summary>
        public int[] PageSizeSource
        {
            get { return this.pageSizeSource; }
            set { pageSizeSource = value; this.RaisePropertyChanged("PageSizeSource"); }

        }

        private int pageSize = 10;

        public int PageSize
        {
            get { return this.pageSize; }
            set
            {
                this.pageSize = value;
                this.RaisePropertyChanged("PageSize");
            }
        }

        private int pageIndex = 1;

        public int PageIndex
        {
            get { return this.pageIndex; }
            set
            {
                this.pageIndex = value;
                this.RaisePropertyChanged("PageIndex");
            }
        }
        /// <summary>
        /// Sent as the seat nickname filter. It is null until set, and a change takes effect only
        /// on the next load.
        /// </summary>
        private string searchName;

        public string SearchName
        {
            get { return searchName; }
            set { this.searchName = value; this.RaisePropertyChanged("SearchName"); }
        }
        private int totalPage;

        public int TotalPage
        {
            get { return this.totalPage; }
            set { this.totalPage = value; this.RaisePropertyChanged("TotalPage"); }
        }

        /// <summary>
        /// Holds the current time of day as well as the date, unlike EndDate, which Initialize
        /// truncates to midnight.
        /// </summary>
        private DateTime displayEndDate;

        public DateTime DisplayEndDate
        {
            get { return displayEndDate; }
            set { this.displayEndDate = value; this.RaisePropertyChanged("DisplayEndDate"); }
        }



        /// <summary>
        /// 查看详情
        /// </summary>
        public RelayCommand<string> CheckRecordCommand { get; set; }

        public RelayCommand DateChangeCommand { get; set; }

        /// <summary>
        /// 搜索服务记录
        /// </summary>
        public RelayCommand SearchRecordCommand { get; private set; }
        /// <summary>
        /// 下一页命令
        /// </summary>
        public RelayCommand NextRecordPageCommand { get; private set; }
        /// <summary>
        /// 上一页
        /// </summary>
        public RelayCommand PreRecordPageCommand { get; private set; }
        /// <summary>
        /// 下拉框选项选中时执行命令
        /// </summary>
        public RelayCommand SizeSelectionChangedCommand { get; private set; }

        public RelayCommand JumpPageCommand { get; set; }


        #endregion
        /// <summary>
        /// Created in Initialize before the first LoadRecord call, which uses it directly. preDate
        /// below starts one minute back, so the first call to OpenRecordDetailsWindow measures
        /// about 60000 ms and cannot count as a quick second call.
        /// </summary>
        MainBiz mainBiz = null;
        /// <summary>
        /// 上一点击时间
        /// </summary>
        DateTime preDate = DateTime.Now.AddMinutes(-1);
        /// <summary>
        /// 记录页
        /// </summary>
        public Record_PageViewModel( )
        {
            this.Initialize();
            this.RegisterCommand();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            this.mainBiz = new MainBiz();
            // The default range runs from midnight seven days ago to midnight today, and
            // LoadRecord extends it to the end of today.
            BeginDate = DateTime.Now.AddDays(-7).Date;
            EndDate = DateTime.Now.Date;
            DisplayEndDate = DateTime.Now;
            // LoadRecord needs mainBiz and both dates, so it has to run last here.
            this.LoadRecord();
        }
        /// <summary>
        /// 添加命令
        /// </summary>
        private void RegisterCommand()
        {
            JumpPageCommand = new RelayCommand(() =>
            {
                // An index past the end is pulled back to the last page, one below 1 (or no
                // pages at all) to page 1.
                if (PageIndex > TotalPage)
                {
                    PageIndex = TotalPage;
                }
                if (PageIndex < 1) PageIndex = 1;
                LoadRecord();
            });
            // Date changes and searches start again at page 1, as fewer pages may match.
            DateChangeCommand = new RelayCommand(() => { this.PageIndex = 1; this.LoadRecord(); });
            this.SearchRecordCommand = new RelayCommand(() => { this.PageIndex = 1; this.LoadRecord(); });
            this.NextRecordPageCommand = new RelayCommand(() =>
            {
                // Moves forward only while pages remain. On the last page, or when TotalPage is 0,
                // nothing is requested.
                if (this.PageIndex < this.TotalPage)
                {
                    ++this.PageIndex;
                    this.LoadRecord();
                }
            });
            this.PreRecordPageCommand = new RelayCommand(() =>
            {
                // Page 1 is the lower bound, so going back from the first page makes no request.
                if (this.PageIndex > 1)
                {
                    --this.PageIndex;
                    this.LoadRecord();
                }
            });
            this.SizeSelectionChangedCommand = new RelayCommand(() =>
                {
                    // PageSize follows the drop-down only here. The index returns to 1 because the
                    // old one may lie past the new last page: page 5 of 45 records at 10 rows does
                    // not exist at 20 rows, where there are 3 pages.
                    this.PageSize = this.SelectedSize;
                    this.PageIndex = 1;
                    this.LoadRecord();
                });
            // The command parameter is passed on as the service record id.
            this.CheckRecordCommand = new RelayCommand<string>((arg) => { this.OpenRecordDetailsWindow(arg); });
        }
        /// <summary>
        /// 点击查看详情打开窗体
        /// </summary>
        /// <param name="serviceRecordID"></param>
        private void OpenRecordDetailsWindow(string serviceRecordID)
        {
            // Milliseconds since the previous call. preDate is reset on every call, so only the
            // second of two calls under 300 ms apart opens the window: calls 200 ms apart open it,
            // calls 500 ms apart do not.
            ulong total = Convert.ToUInt64((DateTime.Now - preDate).TotalMilliseconds);
            preDate = DateTime.Now;
            if (total < 300)
            {
                RecordDetails_Win record = new RecordDetails_Win(serviceRecordID);
                // ShowDialog blocks this method until the details window is closed.
                record.ShowDialog();
            }
        }
        /// <summary>
        /// 加载服务记录
        /// </summary>
        private void LoadRecord()
        {
            // EndDate is widened to the last second of its day, so a midnight EndDate becomes
            // 23:59:59 and that whole day's records match.
            RecordQueryParam param = new RecordQueryParam() { BeginTime = BeginDate, EndTime = EndDate.AddDays(1).AddSeconds(-1) };
            // StaticData.LoginUser must be set before this view model is built, because the
            // constructor already loads.
            param.UserId = StaticData.LoginUser.Id;
            param.SeatNickName = SearchName;

            // The request runs on a pool thread, but task.Result blocks until it finishes, so the
            // caller waits and the properties are set on its thread.
            var task = Task.Factory.StartNew(() =>
            {
                return this.mainBiz.GetRecords(this.PageIndex, this.PageSize, param);
            });
            ApiResult<PageReturnParam<ServiceRecordModel>> res = task.Result;
            // On failure the user is told and a log entry is written. The previous list and totals
            // stay as they were.
            if (null == res || !res.Success)
            {
                MessageBox.Show("获取列表失败！");
                LogHelper.WriteParmLog("获取服务记录列表失败！", "智能客服客户端获取获取服务记录列表", LogHelper.LogType.info);
                return;
            }
            PageReturnParam<ServiceRecordModel> result = res.Result;
            RecordTotal = result.DataSize;
            // Rounded up from the local PageSize: 45 records at 20 per page gives 2.25, so 3
            // pages, and no records give 0.
            TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(RecordTotal) / Convert.ToDouble(this.PageSize)));
            // Sorting applies only within the returned page, newest end time first. It does not
            // reorder records across pages.
            List<ServiceRecordModel> models = result.PageData.OrderByDescending(m => m.EndDateTime).ToList();

            // A new collection is assigned, so its setter notifies the view that the list was
            // replaced.
            LstServiceRecords = new ObservableCollection<ServiceRecordModel>();
            CollectionUtility.AddRange(LstServiceRecords, models);
        }
    }
}
