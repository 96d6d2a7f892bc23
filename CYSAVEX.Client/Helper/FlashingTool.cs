/*
 * Blinks the main window's icon and plays a notification sound for new messages. One shared
 * instance, made by InitFlashing, is bound to the main window view model. StartFlash starts a
 * timer whose ticks swap the view model's IconValue between the logo and null. StopFlashing halts
 * the timer and restores the logo.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading.Tasks;
using CYSAVEX.Common;
using System.Windows.Media.Imaging;
using CYSAVEX.Client.ViewModel;

namespace CYSAVEX.Client.Helper
{
    public class FlashingTool
    {
        #region 构造函数

        private CYSAVEX.Client.ViewModel.Main_WindowViewModel _vm;
        private System.Windows.Threading.DispatcherTimer timer;//定时器
        private static FlashingTool _flashingTool;
        private bool flickering = true;
        /// <summary>
        /// The DispatcherTimer ticks on the thread that creates it, so InitFlashing needs to run on
        /// the UI thread for the icon updates to happen there.
        /// </summary>
        private FlashingTool(CYSAVEX.Client.ViewModel.Main_WindowViewModel vm)
        {
            _vm = vm;
            _vm.IconValue = new BitmapImage(new Uri("pack://application:,,,/logo.ico"));
            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Tick += new EventHandler(OnTimerTick);
            timer.Interval = SysConst.IconFlashingSpan;
        }
        private static object lockobj = new object();
        /// <summary>
        /// 闪烁
        /// </summary>
        /// <param name="vm"></param>
        public static void InitFlashing(Main_WindowViewModel vm)
        {
              
            lock (lockobj)
            {
                // Only the first call creates the instance; later calls with another view model
                // are ignored. FlashingObj returns null until the first call.
                if (_flashingTool == null)
                {
                    _flashingTool = new FlashingTool(vm);
                }
               
            }
           
        }
        public static FlashingTool  FlashingObj()
        {
            return _flashingTool;
        }
        #endregion
        #region 公开方法

        /// <summary>
        /// 启动闪烁
        /// </summary>
        public void StartFlash()
        {
            timer.Start();
            Player(PlayerEnum.msg);
            if (_vm != null && _vm.mainWin != null) _vm.mainWin.FlashWindow(UInt32.MaxValue, 500);

        }
        /// <summary>
        /// 停止闪烁
        /// </summary>
        public void StopFlashing()
        {
            timer.Stop();
            // The logo is restored because the timer may have stopped while the icon was null.
            if (_vm != null) _vm.IconValue = new BitmapImage(new Uri("pack://application:,,,/logo.ico"));
        }

        #endregion

        #region 事件响应

        /// <summary>
        /// 定时器响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // flickering starts true, so the first tick sets the logo again and the icon first
            // disappears on the second tick.
            if (flickering)
            {
                flickering = false;
                if (_vm != null) _vm.IconValue = new BitmapImage(new Uri("pack://application:,,,/logo.ico"));
            }
            else
            {
                flickering = true;
                if (_vm != null) _vm.IconValue = null;
            }
        }

        #endregion
        #region 提示音
        /// <summary>
        /// Shared by all callers; StartFlash plays only the message sound.
        /// </summary>
        private static readonly System.Media.SoundPlayer msgPlayer = new System.Media.SoundPlayer(CYSAVEX.Client.Properties.Resources.msg);
        private static readonly System.Media.SoundPlayer sysPlayer = new System.Media.SoundPlayer(CYSAVEX.Client.Properties.Resources.system);
        private void Player(PlayerEnum type)
        {
            Task.Factory.StartNew(() =>
            {
                // Sound defaults to on. The stored value must be text that Convert.ToBoolean
                // accepts, such as true or false.
                bool isopen= Convert.ToBoolean(FileTools.ReadSysSetIniString("IsPlaySound", "true"));
                if (!isopen) return;
                switch (type)
                {
                    case PlayerEnum.system:
                        sysPlayer.Play();
                        break;
                    case PlayerEnum.msg:
                        msgPlayer.Play();
                        break;
                }
              
            });
         
        }

        #endregion
    }
}
