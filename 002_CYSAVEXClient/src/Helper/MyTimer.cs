using System;
using System.Threading;

namespace CYSAVEX.Client.Helper
{
    /// <summary>
    /// 每分钟触发一次的定时器，处理程序在线程池线程上运行
    /// </summary>
    public class MyTimer
    {
        private readonly Timer timer;
        private event EventHandler Tick;

        public MyTimer()
        {
            timer = new Timer(_ => Tick?.Invoke(this, EventArgs.Empty), null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
        }

        public void Add(EventHandler handler)
        {
            Tick += handler;
        }
    }
}
