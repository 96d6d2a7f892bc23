/*
 * Serializable enterprise member row for WPF binding; State holds the review result, ShowUserName
 * shortens long names, and VerifyMsgVisi is the only property that raises PropertyChanged, so the
 * view can show or hide the rejection reason.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;

namespace CYSAVEX.Model.ApiResponseParam
{
    /// <summary>
    /// 企业员工
    /// </summary>
    [Serializable]
    public class EnterpriseUserParam : ViewModelBase, IClone
    {
        public string ID { get; set; }

        public string EnterpriseID { get; set; }

        public string UserId { get; set; }

        public string UserName { get; set; }

        public string ShowUserName
        {
            get
            {
                // A null UserName becomes empty; a 20-character name shows its first 15 characters
                // plus "...", 18 in all, and a name of 15 or fewer shows in full.
                string temp = UserName ?? string.Empty;
                //如果姓名长度大于15，就显示前15位，否则显示全部
                if (temp.Length > 15)
                    temp = temp.Substring(0, 15) + "...";
                return temp;
            }
        }

        public string Phone { get; set; }

        /// <summary>
        /// 0未审核，1审核通过，-1被拒
        /// </summary>
        public int State { get; set; }

        public DateTime CreateDate { get; set; }

        public string VerifyMsg { get; set; }

        private Visibility verifyMsgVisi;

        /// <summary>
        /// 拒绝原因
        /// </summary>
        public Visibility VerifyMsgVisi
        {
            get { return verifyMsgVisi; }
            set
            {
                verifyMsgVisi = value;
                RaisePropertyChanged("VerifyMsgVisi");
            }
        }
    }
}
