// Stand-in for DevExpress.XtraRichEdit.RichEditControl as the sync engine uses it: HTML in
// (HtmlText), RTF out (RtfText), on a WinForms RichTextBox. It keeps the text, line breaks and
// bold, italic and underline of simple HTML.
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    public class RichEditControl : RichTextBox
    {
        private static readonly Regex Hidden = new Regex(@"<!--.*?-->|<(head|style|script)\b.*?</\1\s*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private static readonly Regex Token = new Regex(@"<(/?)(\w+)[^>]*>|[^<]+", RegexOptions.Singleline);
        private static readonly Regex Block = new Regex("^(br|p|div|tr|li|h[1-6]|table)$", RegexOptions.IgnoreCase);

        public string RtfText => Rtf;

        /// <summary>Replaces the content with the given HTML, laid out as text.</summary>
        public string HtmlText
        {
            set
            {
                var text = new StringBuilder();
                var runs = new List<(int Start, int End, FontStyle Style)>();
                int bold = 0, italic = 0, underline = 0;
                foreach (Match token in Token.Matches(Hidden.Replace(value ?? "", "")))
                {
                    string tag = token.Groups[2].Value.ToLowerInvariant();
                    int step = token.Groups[1].Value == "/" ? -1 : 1;
                    bool lineStart = text.Length == 0 || text[text.Length - 1] == '\n';
                    if (tag.Length == 0)
                    {
                        string run = Regex.Replace(WebUtility.HtmlDecode(token.Value), @"\s+", " ");
                        FontStyle style = (bold > 0 ? FontStyle.Bold : 0) | (italic > 0 ? FontStyle.Italic : 0) | (underline > 0 ? FontStyle.Underline : 0);
                        int start = text.Length;
                        text.Append(lineStart ? run.TrimStart() : run);
                        if (style != FontStyle.Regular)
                            runs.Add((start, text.Length, style));
                    }
                    else if (tag == "b" || tag == "strong")
                        bold += step;
                    else if (tag == "i" || tag == "em")
                        italic += step;
                    else if (tag == "u")
                        underline += step;
                    else if (Block.IsMatch(tag) && text.Length > 0 && (tag == "br" || !lineStart))
                        text.Append('\n');
                }
                Text = text.ToString().TrimEnd();
                foreach (var run in runs)
                {
                    Select(run.Start, run.End - run.Start);
                    SelectionFont = new Font(Font, run.Style);
                }
            }
        }
    }
}
