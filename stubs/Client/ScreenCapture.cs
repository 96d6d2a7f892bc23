// Stand-in for the RisCaptureLib screen-capture library, which no package registry serves. The
// library lets the user pick a region of the screen; this stand-in captures the whole primary
// screen and hands it back through ScreenCaptureCompleted (ScreenCaptureCancelled when the
// capture fails).
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RisCaptureLib
{
    public class ScreenCapturedEventArgs : EventArgs
    {
        public ScreenCapturedEventArgs(Bitmap bmp)
        {
            Bmp = bmp;
        }

        public Bitmap Bmp { get; private set; }
    }

    public class ScreenCapture
    {
        public event EventHandler<ScreenCapturedEventArgs> ScreenCaptureCompleted;
        public event EventHandler ScreenCaptureCancelled;

        /// <summary>
        /// Captures after a short pause, so that a window hidden for the capture has gone; the
        /// events are raised on the calling thread's dispatcher.
        /// </summary>
        public void StartCaputre()
        {
            var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            Task.Delay(300).ContinueWith(_ =>
            {
                Bitmap bmp = null;
                try
                {
                    var bounds = Screen.PrimaryScreen.Bounds;
                    bmp = new Bitmap(bounds.Width, bounds.Height);
                    using (var g = Graphics.FromImage(bmp))
                        g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                catch
                {
                    bmp = null;
                }
                dispatcher.BeginInvoke(new Action(() =>
                {
                    if (bmp != null)
                        ScreenCaptureCompleted?.Invoke(this, new ScreenCapturedEventArgs(bmp));
                    else
                        ScreenCaptureCancelled?.Invoke(this, EventArgs.Empty);
                }));
            });
        }
    }
}
