// Stand-in for HTMLConverter.HtmlToXamlConverter (the WPF SDK sample that turns HTML into a
// FlowDocument), which no package registry serves. It keeps the text with paragraphs (p, div,
// li, h1-h6), line breaks (br), bold (b, strong) and italic (i, em); other tags are dropped.
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace HTMLConverter
{
    public static class HtmlToXamlConverter
    {
        public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            var xaml = new StringBuilder("<Paragraph>");
            var open = new Stack<string>();
            foreach (Match token in Regex.Matches(htmlString ?? string.Empty, @"<(/?)([A-Za-z0-9]+)[^>]*>|([^<]+)"))
            {
                string name = token.Groups[2].Value.ToLower();
                bool closing = token.Groups[1].Value == "/";
                if (token.Groups[3].Success)
                    xaml.Append("<Run>").Append(SecurityElement.Escape(HttpUtility.HtmlDecode(token.Groups[3].Value))).Append("</Run>");
                else if (name == "br")
                    xaml.Append("<LineBreak />");
                else if (Regex.IsMatch(name, "^(p|div|li|h[1-6])$"))
                {
                    while (open.Count > 0)
                        xaml.Append("</").Append(open.Pop()).Append(">");
                    xaml.Append("</Paragraph><Paragraph>");
                }
                else if (name == "b" || name == "strong" || name == "i" || name == "em")
                {
                    string span = name == "b" || name == "strong" ? "Bold" : "Italic";
                    if (!closing)
                    {
                        xaml.Append("<").Append(span).Append(">");
                        open.Push(span);
                    }
                    else if (open.Count > 0 && open.Peek() == span)
                        xaml.Append("</").Append(open.Pop()).Append(">");
                }
            }
            while (open.Count > 0)
                xaml.Append("</").Append(open.Pop()).Append(">");
            xaml.Append("</Paragraph>");
            string ns = " xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"";
            return asFlowDocument ? "<FlowDocument" + ns + ">" + xaml + "</FlowDocument>" : "<Section" + ns + ">" + xaml + "</Section>";
        }
    }
}
