/*
 * Turns a bound chat string into RichTextBox content, replacing each emoji token of the form [/n]
 * (n from 1 to 128) with an inline image. An attached string property holds the text, and its
 * change callback rebuilds the box's FlowDocument on every change. When tokens are present, the
 * text is split around them and each image is appended after the text that precedes it. Otherwise
 * the whole string is loaded as plain text. Failures are logged and leave whatever content was
 * already built.
 */
using CYSAVEX.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CYSAVEX.Client.UserControl
{
    public class EmojiRichTextBoxHelper : DependencyObject
    {
        /// <summary>
        /// Binds two-way by default, so a binding on this attached property needs no explicit Mode;
        /// the callback reads the value back through GetDocumentObj.
        /// </summary>
        public static readonly DependencyProperty DocumentObjProperty = DependencyProperty.RegisterAttached("DocumentObj", typeof(string), typeof(EmojiRichTextBoxHelper), new FrameworkPropertyMetadata
        {
            BindsTwoWayByDefault = true,
            PropertyChangedCallback = (obj, e) =>
            {
                try
                {
                    RichTextBox rtb = (RichTextBox)obj;
                    string data = GetDocumentObj(rtb);
                    // Null, empty or whitespace input returns early, so the box keeps its previous
                    // document.
                    if (string.IsNullOrWhiteSpace(data)) return;

                    List<string> imgList = new List<string>();
                    // Matches are collected in text order; for example "hi[/12]there" yields the
                    // single token "[/12]".
                    MatchCollection mc = Regex.Matches(data, @"\[/(([1-9])|([1-9][0-9])|(1[0,1][0-9])|(12[0-8]))\]", RegexOptions.IgnoreCase);
                    foreach (Match m in mc)
                    {
                        imgList.Add(m.Value);
                    }

                    if (imgList.Count > 0)
                    {
                        // A fresh document with one empty paragraph is installed before appending,
                        // so AppendText and the image insertion both write into the new content
                        // rather than the old.
                        FlowDocument doc = new FlowDocument();
                        Paragraph para = new Paragraph();
                        doc.Blocks.Add(para);
                        rtb.Document = doc;
                        rtb.UpdateLayout();

                        foreach (string img in imgList)
                        {
                            try
                            {
                                // The remainder is cut after each token, so IndexOf meets the
                                // tokens in the order the regex found them. Trace for
                                // "hi[/12]there": "hi" is appended, image "_12" is added, and
                                // "there" is left for the final append. A failing token is logged
                                // and the loop moves on.
                                int index = data.IndexOf(img);
                                rtb.AppendText(data.Substring(0, index));
                                // Trimming the brackets and then the slash turns "[/12]" into
                                // "12", which gives the resource name "_12".
                                RtbAddImgElement(rtb, $"_{img.Trim('[', ']').Trim('/')}");
                                data = data.Substring(img.Length + index);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.WriteParmLog(ex, "对话消息数据绑定部分失败");
                            }
                        }
                        // Adds whatever text follows the last token.
                        rtb.AppendText(data);
                    }
                    else
                    {
                        FlowDocument doc = new FlowDocument();
                        TextRange range = new TextRange(doc.ContentStart, doc.ContentEnd);
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
                        {
                            // Loading through DataFormats.Text keeps the string as literal text,
                            // so nothing in it is read as markup.
                            range.Load(stream, DataFormats.Text);
                        }
                        rtb.Document = doc;
                        rtb.UpdateLayout();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "对话消息数据绑定失败");
                }
            }
        });
        public static string GetDocumentObj(DependencyObject obj)
        {
            return (string)obj.GetValue(DocumentObjProperty);
        }

        public static void SetDocumentObj(DependencyObject obj, string value)
        {
            obj.SetValue(DocumentObjProperty, value);
        }

        private static void RtbAddImgElement(RichTextBox rtb, string imgname)
        {
            System.Windows.Controls.Image t_img = new System.Windows.Controls.Image();
            var bitmapImg = CYSAVEX.Client.Helper.WpfTools.BitmapToBitmapImage(CYSAVEX.Client.Helper.WpfTools.GetImgFromResources(imgname));//表情包
            t_img.Stretch = System.Windows.Media.Stretch.None;
            t_img.Source = bitmapImg;
            t_img.Height = bitmapImg.Height;
            t_img.Width = bitmapImg.Width;

            // The bitmap keeps its natural size (Stretch None) but is capped at 24 by 24.
            t_img.MaxHeight = 24;
            t_img.MaxWidth = 24;
            // Passing ContentEnd to the constructor inserts the image at the end of the document,
            // after the text appended so far.
            InlineUIContainer container = new InlineUIContainer(t_img, rtb.Document.ContentEnd);
            rtb.Selection.Select(rtb.Document.ContentStart, rtb.Document.ContentEnd);
        }
    }
}
