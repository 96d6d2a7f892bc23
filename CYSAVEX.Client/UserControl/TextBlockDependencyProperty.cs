/*
 * Provides an attached string property, ImageDocument, for a TextBlock. Each time the value
 * changes, the callback rebuilds the TextBlock's inlines, turning emoji markers such as [/012]
 * into images loaded from resources and keeping the rest as text runs. The property binds two-way
 * by default.
 */
using CYSAVEX.Model;
using CYSAVEX.Common;
using CYSAVEX.Client.Helper;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;

namespace CYSAVEX.Client.UserControl
{
    /// <summary>
    /// 加载html文本并解析emoji表情
    /// 附加属性
    /// </summary>
    public class TextBlockDependencyProperty : DependencyObject
    {
        /// <summary>
        /// It is registered as attached so any TextBlock can set it in XAML; every change is routed
        /// to OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty ImageDocumentProperty =
            DependencyProperty.RegisterAttached("ImageDocument", typeof(string), typeof(TextBlockDependencyProperty), new FrameworkPropertyMetadata()
            {
                BindsTwoWayByDefault = true,
                PropertyChangedCallback = new PropertyChangedCallback(OnPropertyChanged)
            });

        public static string GetImageDocument(DependencyObject imageDoc)
        {
            return (string)imageDoc.GetValue(ImageDocumentProperty);
        }

        public static void SetImageDocument(DependencyObject imageDoc, string value)
        {
            imageDoc.SetValue(ImageDocumentProperty, value);
        }

        /// <summary>
        /// A null or blank value clears the inlines and adds nothing.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // The sender must be a TextBlock; any other element fails the cast, and the error
                // is only logged.
                TextBlock txt = (TextBlock)sender;
                var str = GetImageDocument(txt);
                txt.Inlines.Clear();
                if (string.IsNullOrWhiteSpace(str)) return;
                List<string> emojiMark = new List<string>();
                // Matches only [/000] through [/104], meaning three digits from 000 to 099 or 100
                // to 104; [/105] or [/12] stay as plain text.
                MatchCollection vs = Regex.Matches(str, @"\[/((0[0-9][0-9])|(10[0-4]))\]", RegexOptions.IgnoreCase);
                foreach (Match item in vs)
                {
                    emojiMark.Add(item.Value);
                }
                if (emojiMark.Count > 0)
                {
                    foreach (string em in emojiMark)
                    {
                        // Markers are consumed in match order while str is shortened after each
                        // one, so IndexOf finds the current occurrence even when a marker repeats.
                        // For example, "a[/012]b[/012]" yields "a", image _012, "b", image _012,
                        // then an empty run.
                        var index = str.IndexOf(em);
                        txt.Inlines.Add(str.Substring(0, index));
                        // "[/012]" trims to "012", so the resource looked up is "_012".
                        AddImgElement(txt, "_" + em.Trim('[', ']').Trim('/'));
                        str = str.Substring(em.Length + index);
                    }
                }
                // Whatever text follows the last marker, or the whole string if nothing matched,
                // is added last.
                txt.Inlines.Add(str);
                txt.UpdateLayout();
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog<Exception>(ex, "对话消息数据绑定失败", LogHelper.LogType.ErrorLog);
            }
        }

        private static void AddImgElement(TextBlock txtBlock, string emojiName)
        {
            Image img = new Image();
            BitmapImage _BitmapImage = WpfTools.BitmapToBitmapImage(WpfTools.GetImgFromResources(emojiName));
            // The image is shown at its native pixel size without stretching, but capped at 23 by
            // 23.
            img.Stretch = Stretch.None;
            img.Source = _BitmapImage;
            img.Height = _BitmapImage.Height;
            img.Width = _BitmapImage.Width;
            img.MaxHeight = 23;
            img.MaxWidth = 23;
            txtBlock.Inlines.Add(img);
        }
    }
}
