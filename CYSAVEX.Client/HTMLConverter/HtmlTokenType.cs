/*
 * Lists the token kinds an HTML lexer yields, ending with EOF.
 */
namespace HTMLConverter
{
    internal enum HtmlTokenType
    {
        OpeningTagStart,
        ClosingTagStart,
        TagEnd,
        EmptyTagEnd,
        EqualSign,
        Name,
        Atom,
        Text,
        Comment,
        EOF
    }
}
