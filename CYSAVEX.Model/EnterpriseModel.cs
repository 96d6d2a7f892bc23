/*
 * View-model for one entry in the user's enterprise list, built on EnListRetParam. Read-only
 * properties turn the inherited fields into display text: the name with a review suffix, a
 * prefixed code and a role label. The member list, its expand text, list and icon visibility, and
 * CanQuit raise PropertyChanged when set, so bound views refresh.
 */
using GalaSoft.MvvmLight;
using CYSAVEX.Model.ApiResponseParam;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace CYSAVEX.Model
{
    /// <summary>
    /// 我的企业-企业列表项
    /// </summary>
    [Serializable]
    public class EnterpriseModel : EnListRetParam
    {
        public EnterpriseModel Default
        {
            get
            {
                // Each read builds a new placeholder item with an empty ID and code and State 1,
                // so its EnterpriseName shows the prompt text unchanged.
                return new EnterpriseModel { Name = "请选择企业", ID = string.Empty, Code = string.Empty, State = 1, CreateDate = DateTime.Now };
            }
        }

        private string enterpriseName;

        public string EnterpriseName
        {
            get
            {
                // State 0 adds the review suffix, so Name "A" gives "A(审核中)", and State 1 gives
                // Name alone; any other State returns the value last stored by the setter or by an
                // earlier read.
                if (State == 0)
                {
                    enterpriseName = Name + "(审核中)";
                }
                else if (State == 1)
                {
                    enterpriseName = Name;
                }
                return enterpriseName;
            }
            set
            {
                enterpriseName = value;
            }
        }

        /// <summary>
        /// 服务企业编号显示
        /// </summary>
        public string EnterpriseCode
        {
            get
            {
                // A null Code still yields "NO.", because string concatenation treats null as
                // empty.
                return "NO." + Code;
            }
        }
        
        /// <summary>
        /// 用户身份
        /// </summary>
        public string Identity
        {
            // Any IsManager value other than 1, including 0 or -1, reads as an ordinary member.
            get { return IsManager == 1 ? "管理员" : "普通成员"; }
        }

        /// <summary>
        /// 成员信息
        /// </summary>
        public string EnterpriseUserInfo { get; set; }

        private ObservableCollection<EnterpriseUserParam> lstUsers;

        public ObservableCollection<EnterpriseUserParam> LstUsers 
        {
            get
            {
                return lstUsers;
            }
            set
            {
                lstUsers = value;
                RaisePropertyChanged("LstUsers");
            }
        }

        private string memberOperationText = "[展开成员列表]";
        public string MemberOperationText
        {
            get { return memberOperationText; }
            set
            {
                memberOperationText = value;
                RaisePropertyChanged("MemberOperationText");
            }
        }

        private Visibility listVisi = Visibility.Collapsed;
        public Visibility ListVisi
        {
            get
            {
                return listVisi;
            }
            set
            {
                listVisi = value;
                RaisePropertyChanged("ListVisi");
            }
        }
        private Visibility iconVisi;

        public Visibility IconVisi
        {
            get { return iconVisi; }
            set
            {
                iconVisi = value;
                RaisePropertyChanged("IconVisi");
            }
        }

        private bool canQuit;

        public bool CanQuit
        {
            get { return canQuit; }
            set { canQuit = value; RaisePropertyChanged("CanQuit"); }
        }
    }
}
