/*
 * Defines a button that exposes a loading flag and an icon source. Once its template is applied,
 * it moves the pivot of the template image's rotation to the button's centre.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CYSAVEX.Client.UserControl
{
    public class WinBtn : Button
    {

        /// <summary>
        /// Both properties are plain dependency properties with no change callback; IsLoading
        /// defaults to false and ImageSource to null, so any visible effect of them comes from the
        /// template.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register("IsLoading", typeof(bool), typeof(WinBtn), new PropertyMetadata(false));

        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(WinBtn), new PropertyMetadata(null));
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template part must be named "Img"; if it is absent, nothing is changed.
            var img = this.GetTemplateChild("Img") as Image;
            if (img != null)
            {
                // Half of Width is used for both X and Y, so a 32-wide button rotates the image
                // around (16, 16); this is the centre only for a square image area, and an unset
                // Width gives NaN.
                var num = this.Width / 2;
                var rotate = img.RenderTransform as RotateTransform;
                rotate.CenterX = num;
                rotate.CenterY = num;
            }
        }
        /// <summary>
        /// 是否显示Loading
        /// </summary>
        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        /// <summary>
        /// 图标源
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
    }
}
