/*
 * Full-screen image viewer: on load the window fills the work area and shows the bitmap given to
 * the constructor. The mouse wheel zooms through the sfr scale transform. A left-button drag pans
 * by adding pointer offsets to the image's TranslateTransform; press, move and release must come
 * in that order. Double-click or the close button closes the viewer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CYSAVEX.Client.PromptWindow
{
    /// <summary>
    /// PreviewPic_Win.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewPic_Win : BaseWindow
    {
        private Point StartPosition;
        private Image MovingObject;
        private Point EndPosition;
        /// <summary>
        /// Static, so every new viewer overwrites it; it is read only in Window_Loaded.
        /// </summary>
        private static BitmapImage bitmapImg = null;

        public PreviewPic_Win(BitmapImage bi)
        {
            InitializeComponent();
            bitmapImg = bi;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            double width = System.Windows.SystemParameters.WorkArea.Width;
            double height = System.Windows.SystemParameters.WorkArea.Height;
            double menubarheight = System.Windows.SystemParameters.MenuBarHeight;
            // Position and size come from the work area, so the window covers the screen except
            // the taskbar.
            this.Top = System.Windows.SystemParameters.WorkArea.Top;
            this.Left = System.Windows.SystemParameters.WorkArea.Left;
            this.Width = width;
            this.Height = height;
            this.pic_img.Source = bitmapImg;
        }

        private void Window_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void pic_img_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zoom-out stops once both scales are at or below 1, and zoom-in stops once both
            // exceed 10. One wheel notch (Delta 120) changes the scale by 0.06, so a limit can be
            // passed by one step: 1.02 drops to 0.96.
            if (!(this.sfr.ScaleX <= 1 && this.sfr.ScaleY <= 1 && e.Delta < 0))
            {
                if (!(this.sfr.ScaleX > 10 && this.sfr.ScaleY > 10 && e.Delta > 0))
                {
                    this.sfr.ScaleX += e.Delta / 2000.0;
                    this.sfr.ScaleY += e.Delta / 2000.0;
                }
            }
        }

        private void pic_img_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MovingObject = pic_img;
            // The position is in the image's own transformed coordinates, so moving the image
            // returns the pointer to this point. Example: press at (50,50), move 10 px right, read
            // (60,50), translate by 10, and the pointer reads (50,50) again. Each move therefore
            // adds only the new offset.
            StartPosition = e.GetPosition(pic_img);
        }

        private void pic_img_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Acts only while a drag that began on the image is active; release sets
                // MovingObject to null.
                if (sender == MovingObject)
                {
                    EndPosition = e.GetPosition(MovingObject);
                    double x = EndPosition.X - StartPosition.X;
                    double y = EndPosition.Y - StartPosition.Y;
                    SetTranslateTransform(MovingObject, x, y);
                }
            }
        }

        private void pic_img_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MovingObject = null;
        }

        private bool CheckPicSize()
        {
            double width = this.pic_border.ActualWidth;
            double height = this.pic_border.ActualHeight;

            double currentimgwidth = width * this.sfr.ScaleX;
            double currentimgheight = height * this.sfr.ScaleY;

            double mainwidth = this.pic_grid.ActualWidth - this.pic_border.Margin.Left + this.pic_border.Margin.Right;
            double mainheight = this.pic_grid.ActualHeight - this.pic_border.Margin.Top + this.pic_border.Margin.Bottom;

            if (currentimgwidth > mainwidth || currentimgheight > mainheight)
            {
                return true;
            }
            return false;
        }

        private void SetScaleTransform(Image imgObj, double centerX, double centerY)
        {
            TransformGroup tg = imgObj.RenderTransform as TransformGroup;
            if (tg != null)
            {
                foreach (var tran in tg.Children)
                {
                    if (tran is ScaleTransform)
                    {
                        ScaleTransform st = tran as ScaleTransform;
                        st.CenterX = centerX;
                        st.CenterY = centerY;
                    }
                }
            }
        }

        /// <summary>
        /// Changes every TranslateTransform in the image's TransformGroup, and does nothing when
        /// RenderTransform is not a group. With flag true, x and y are ignored and the pan resets
        /// to zero.
        /// </summary>
        private void SetTranslateTransform(Image imgObj, double x, double y, bool flag = false)
        {
            TransformGroup tg = imgObj.RenderTransform as TransformGroup;
            if (tg != null)
            {
                foreach (var tran in tg.Children)
                {
                    if (tran is TranslateTransform)
                    {
                        TranslateTransform tst = tran as TranslateTransform;
                        if (flag == true)
                        {
                            tst.X = 0;
                            tst.Y = 0;
                        }
                        else
                        {
                            tst.X += x;
                            tst.Y += y;
                        }
                    }
                }
            }
        }

    }
}
