/*
 * Fills a RichTextBox from a robot reply. An attached MsgModel property triggers a rebuild each
 * time it changes. A reply with blank MoreContent shows MsgContent as plain text. Otherwise the
 * MoreContent HTML is converted to XAML, cleaned by a series of regex replacements that drop
 * certain images and empty paragraphs, and parsed into a FlowDocument. Any failure, including a
 * null model, is logged and leaves the box's previous document in place.
 */
using CYSAVEX.Common;
using CYSAVEX.Model;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

namespace CYSAVEX.Client.UserControl
{
    public class RobotRichTextBoxHelper : DependencyObject
    {
        public static readonly DependencyProperty DocumentObjProperty = DependencyProperty.RegisterAttached("DocumentObj", typeof(MsgModel), typeof(RobotRichTextBoxHelper), new FrameworkPropertyMetadata
        {
            BindsTwoWayByDefault = true,
            PropertyChangedCallback = (obj, e) =>
            {
                try
                {
                    RichTextBox rtb = (RichTextBox)obj;
                    MsgModel msgObj = (MsgModel)GetDocumentObj(rtb);
                    // A null model throws here; a blank MoreContent sends the reply down the
                    // plain-text path.
                    if (string.IsNullOrWhiteSpace(msgObj.MoreContent))
                    {
                        FlowDocument doc = new FlowDocument();
                        TextRange range = new TextRange(doc.ContentStart, doc.ContentEnd);
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(msgObj.MsgContent)))
                        {
                            range.Load(stream, DataFormats.Text);
                        }
                        rtb.Document = doc;
                        rtb.UpdateLayout();
                    }
                    else
                    {
                        string html = HTMLConverter.HtmlToXamlConverter.ConvertHtmlToXaml(msgObj.MoreContent, true);
                        // Drops inline and block image containers whose source contains one of the
                        // three listed host fragments.
                        html = Regex.Replace(html, @"<(Inline|Block)UIContainer><Image Source=""[^""]*(feeds\.wordpress|feedburner|doubleclick).*?"" /></(Inline|Block)UIContainer>", string.Empty);
                        // Self-closing and whitespace-only paragraphs are removed first.
                        html = Regex.Replace(html, @"<Paragraph />", string.Empty);
                        html = Regex.Replace(html, @"<Paragraph>\s*?</Paragraph>", string.Empty);
                        // The order matters: trimming a leading or trailing line break can leave
                        // an empty paragraph, which the next pattern removes with zero
                        // repetitions. Example: "<Paragraph><LineBreak /></Paragraph>" becomes
                        // "<Paragraph></Paragraph>" here and is then deleted.
                        html = Regex.Replace(html, @"<Paragraph><LineBreak />", "<Paragraph>");
                        html = Regex.Replace(html, @"<LineBreak /></Paragraph>", "</Paragraph>");
                        html = Regex.Replace(html, @"<Paragraph>(<(Run|LineBreak) />\s)*?</Paragraph>", string.Empty);
                        html = Regex.Replace(html, @"<Paragraph><Run> </Run></Paragraph>", string.Empty);

                        StringReader sr = new StringReader(html);
                        XmlReader xmlr = XmlReader.Create(sr);
                        // The cleaned markup is read through an XmlReader, so it must still be
                        // well-formed XML; a parse error throws and is logged by the outer catch.
                        FlowDocument doc = System.Windows.Markup.XamlReader.Load(xmlr) as FlowDocument;
                        rtb.Document = doc;
                        rtb.UpdateLayout();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "机器人智能回答绑定数据失败");
                }
            }
        });
        public static MsgModel GetDocumentObj(DependencyObject obj)
        {
            return (MsgModel)obj.GetValue(DocumentObjProperty);
        }

        public static void SetDocumentObj(DependencyObject obj, MsgModel value)
        {
            obj.SetValue(DocumentObjProperty, value);
        }
    }
}
