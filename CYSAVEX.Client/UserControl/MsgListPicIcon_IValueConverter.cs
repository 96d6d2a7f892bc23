/*
 * Chooses the image shown for a picture message in the list. A remote URL loads a thumbnail, a
 * value containing the send-failure text shows the failed icon, and anything else shows the
 * completed icon.
 */
using CYSAVEX.Client.Helper;
using System;
using System.Linq;
using System.Windows.Data;

namespace CYSAVEX.Client.UserControl
{
    public class MsgListPicIcon_IValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value throws here and falls through to the failed icon.
                string url = value.ToString();
                // Remote URLs get the Aliyun OSS image-processing query, so the server returns a
                // copy resized to 100 pixels wide.
                if (url.Contains("https://") || url.Contains("http://"))
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(url + "?x-oss-process=image/resize,w_100"));
                else if (url.Contains("发送失败"))
                    return Properties.Resources.pic_failed_100.BitmapToImageSource();
                else
                    return Properties.Resources.pic_completed_100.BitmapToImageSource();
            }
            catch
            {
                return Properties.Resources.pic_failed_100.BitmapToImageSource();
            }
        }

        /// <summary>
        /// Converting back is not supported, so the converter only works one way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
