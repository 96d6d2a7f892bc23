/*
 * Loads one page of detail entries for a single service record through MainBiz and exposes them,
 * with paging state and a window title, for binding. The constructor stores the record id, loads
 * page 1 and only then creates the commands, so the first load runs before any command exists.
 * Each paging command first adjusts PageIndex or PageSize and then calls LoadRecordDetails, which
 * reads both properties at call time. That order is what makes each reload fetch the new page.
 */
using CYSAVEX.BLL;
using CYSAVEX.Common;
using CYSAVEX.Model;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace CYSAVEX.Client.ViewModel
{
    public class RecordDetailsViewModel : BaseViewModel
    {
        private string windowTitle;

        public string WindowTitle
        {
            get { return windowTitle; }
            set { windowTitle = value; this.RaisePropertyChanged("WindowTitle"); }
        }

        /// <summary>
        /// Rows requested per page. SelectedSize is the drop-down value, and it reaches this
        /// property only when SizeSelectionChangedCommand copies it over.
        /// </summary>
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

        /// <summary>
        /// One-based page number passed to GetRecordDetails. Before each reload, the commands keep
        /// it between 1 and TotalPage.
        /// </summary>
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
        /// Set by the last successful load. It stays 0 until a load succeeds, and while it is 0
        /// NextRecordPageCommand does nothing.
        /// </summary>
        private int totalPage;

        public int TotalPage
        {
            get { return this.totalPage; }
            set { this.totalPage = value; this.RaisePropertyChanged("TotalPage"); }
        }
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
        private ObservableCollection<ServiceRecordDetailModel> serviceRecordDetail;

        public ObservableCollection<ServiceRecordDetailModel> ListServiceRecordDetails
        {
            get { return serviceRecordDetail; }
            set { this.serviceRecordDetail = value; this.RaisePropertyChanged("ListServiceRecordDetails"); }
        }

        public RelayCommand JumpPageCommand { get; set; }

        /// <summary>
        /// 关闭详情窗体命令
        /// </summary>
        public RelayCommand CloseRecordDetailsWinCommand { get; private set; }
        /// <summary>
        /// 下拉框选项选中时执行命令
        /// </summary>
        public RelayCommand SizeSelectionChangedCommand { get; private set; }
        /// <summary>
        /// 上一页
        /// </summary>
        public RelayCommand PreRecordPageCommand { get; private set; }
        /// <summary>
        /// 下一页
        /// </summary>
        public RelayCommand NextRecordPageCommand { get; private set; }
        MainBiz mainBiz = null;
        /// <summary>
        /// 当前窗体的服务记录Id
        /// </summary>
        string serviceRecordId = string.Empty;

        /// <summary>
        /// 记录详情窗体viewmodel
        /// </summary>
        /// <param name="win"></param>
        /// <param name="serviceRecordID"></param>
        public RecordDetailsViewModel(Window win, string serviceRecordID)
            : base(win)
        {
            // The id must be stored before Initialize runs, because the first load there filters
            // by it.
            serviceRecordId = serviceRecordID;
            Initialize();
            this.RegisterCommand();
        }

        /// <summary>
        /// 属性初始化
        /// </summary>
        private void Initialize()
        {
            // mainBiz must exist before LoadRecordDetails runs, since the load calls it directly.
            this.mainBiz = new MainBiz();
            this.LoadRecordDetails();
        }
        /// <summary>
        /// 命令注册
        /// </summary>
        private void RegisterCommand()
        {
            this.CloseRecordDetailsWinCommand = new RelayCommand(() =>
            {
                if (this.mainWin != null)
                {
                    this.mainWin.Close();
                }
            });
            this.NextRecordPageCommand = new RelayCommand(() =>
            {
                // Advances only while pages remain: on page 3 of 3 the command does nothing and no
                // request is made.
                if (this.PageIndex < this.TotalPage)
                {
                    ++this.PageIndex;
                    this.LoadRecordDetails();
                }
            });
            this.PreRecordPageCommand = new RelayCommand(() =>
            {
                if (this.PageIndex > 1)
                {
                    --this.PageIndex;
                    this.LoadRecordDetails();
                }
            });
            this.SizeSelectionChangedCommand = new RelayCommand(() =>
            {
                // The index goes back to 1 because the old one may lie past the new last page. For
                // example, 25 records on page 3 at 10 rows have only one page at 30 rows.
                this.PageSize = this.SelectedSize;
                this.PageIndex = 1;
                this.LoadRecordDetails();
            });
            this.JumpPageCommand = new RelayCommand(() => {
                // An index past the end is pulled back to the last page, one below 1 (or no
                // pages at all) to page 1.
                if (this.PageIndex > this.TotalPage)
                {
                    this.PageIndex = this.TotalPage;
                }
                if (this.PageIndex < 1) this.PageIndex = 1;
                this.LoadRecordDetails();
            
            });
        }
        /// <summary>
        /// 加载服务记录详情列表
        /// </summary>
        private void LoadRecordDetails()
        {
            // The query runs on a pool thread, but reading task.Result blocks the calling thread
            // until it ends. So the method returns only after the properties below are set.
            var task = Task.Factory.StartNew(() =>
            {
                return this.mainBiz.GetRecordDetails(this.PageIndex, this.PageSize, serviceRecordId);
            });
            var res = task.Result;
            // On a null, failed or empty response nothing changes, so the list, title and
            // TotalPage keep the values from the previous load.
            if (res != null && res.Success && res.Result != null)
            {
                var result = res.Result;
                // Uses the page size echoed in the response and rounds up: 23 records at 10 per
                // page gives 2.3, so 3 pages, and 0 records gives 0 pages.
                TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(result.DataSize) / Convert.ToDouble(result.PageSize)));
                // A new collection is assigned rather than the old one cleared, so the setter
                // raises one change notification for the whole list.
                ListServiceRecordDetails = new ObservableCollection<ServiceRecordDetailModel>();
                CollectionUtility.AddRange(ListServiceRecordDetails, result.PageData);
                if (ListServiceRecordDetails.Count > 0)
                {
                    // The title names the seat of the first entry on the page. If the page is
                    // empty, the previous title stays.
                    ServiceRecordDetailModel m = ListServiceRecordDetails.FirstOrDefault();
                    WindowTitle = "与【" + m.SeatName + "】服务记录详情";
                }
               
            }

        }
 
    }
}
