using System;
using System.Windows.Threading;

namespace CYSAVEX.Client.Helper
{
    /// <summary>
    /// 每分钟触发一次的定时器，处理程序在创建它的窗口线程上运行
    /// </summary>
    public class MyTimer
    {
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };

        public MyTimer()
        {
            timer.Start();
        }

        public void Add(EventHandler handler)
        {
            timer.Tick += handler;
        }
    }
}
