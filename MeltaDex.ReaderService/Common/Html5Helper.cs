using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MeltaDex.ReaderService.Common
{
    /// <summary>
    /// Prepares a chapter for the reader's browser with the settings of SettingsController: the
    /// font, line height and alignment chosen, and the book's own style sheets only while
    /// IsUseIternalCss. In HTML5 mode the body goes into an x-meltadex element whose script turns
    /// pages (prevpage, nextpage, lastpage, GotoHash) and reports them to window.external; in the
    /// other mode a "bottom" anchor ends the body.
    /// </summary>
    public static class Html5Helper
    {
        const int ColumnGap = 40;

        static readonly Regex headTag = new Regex("<head(\\s[^>]*)?>", RegexOptions.IgnoreCase);
        static readonly Regex htmlTag = new Regex("<html(\\s[^>]*)?>", RegexOptions.IgnoreCase);
        static readonly Regex bodyTag = new Regex("<body(\\s[^>]*)?>", RegexOptions.IgnoreCase);
        static readonly Regex bodyEnd = new Regex("</body\\s*>", RegexOptions.IgnoreCase);
        static readonly Regex bookStyles = new Regex(
            "<style[^>]*>.*?</style\\s*>|<link[^>]*stylesheet[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        static readonly string pageScript = ReadScript();

        /// <summary>
        /// Height in pixels of the view's text area; the columns of HTML5 mode are this high.
        /// </summary>
        public static int BodyHeight { get; set; } = 600;

        /// <param name="html">The chapter as the book holds it.</param>
        /// <param name="rootUri">URI of the book's folder, ending in '/'.</param>
        /// <param name="baseAddress">Where relative links resolve, or null for the file's own place.</param>
        public static string Prepare(string html, string rootUri, string baseAddress)
        {
            if (!SettingsController.IsUseIternalCss) html = bookStyles.Replace(html, string.Empty);

            var head = new StringBuilder("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />");
            if (baseAddress != null) head.Append("<base href=\"" + baseAddress + "\" />");
            head.Append("<style type=\"text/css\">").Append(Css()).Append("</style>");
            html = InsertHead(html, head.ToString());

            if (!SettingsController.IsHtml5) return InsertBodyEnd(html, "<a id=\"bottom\"></a>");

            int startPage = 1;
            if (SettingsController.IsSetCurrentPage)
            {
                int.TryParse(SettingsController.CurrentPage, out startPage);
                SettingsController.IsSetCurrentPage = false;
            }
            var script = pageScript.Replace("{START}", startPage.ToString())
                .Replace("{GAP}", ColumnGap.ToString())
                .Replace("{ROOT}", rootUri.Replace("\\", "\\\\").Replace("'", "\\'"));
            var match = bodyTag.Match(html);
            html = match.Success ? html.Insert(match.Index + match.Length, "<x-meltadex>") : "<x-meltadex>" + html;
            return InsertBodyEnd(html, "</x-meltadex><script type=\"text/javascript\">//<![CDATA[\n" + script + "\n//]]></script>");
        }

        static string Css()
        {
            var css = new StringBuilder("x-meltadex { display: block; }");
            if (SettingsController.IsHtml5)
            {
                css.Append("html, body { overflow: hidden; } body { margin: 10px 20px; }")
                    .Append("x-meltadex { overflow: hidden; height: " + BodyHeight + "px; column-gap: " + ColumnGap + "px; ")
                    .Append("column-count: " + (SettingsController.IsOneColumn ? 1 : 2) + "; }")
                    .Append("x-meltadex img { max-width: 100%; max-height: " + BodyHeight + "px; }");
            }
            if (SettingsController.IsUseFonttype)
                css.Append("body, body * { font-family: '" + SettingsController.Typeface.Replace("'", string.Empty) + "' !important; }");
            if (SettingsController.IsUseLineHeight)
            {
                var height = SettingsController.LineHeight == "small" ? "1.2" : SettingsController.LineHeight == "large" ? "1.8" : "1.5";
                css.Append("body, body * { line-height: " + height + " !important; }");
            }
            if (SettingsController.IsUseTextAlignment)
                css.Append("body p, body div { text-align: " + SettingsController.TextAlign + " !important; }");
            return css.ToString();
        }

        static string InsertHead(string html, string head)
        {
            var match = headTag.Match(html);
            if (match.Success) return html.Insert(match.Index + match.Length, head);
            match = htmlTag.Match(html);
            if (match.Success) return html.Insert(match.Index + match.Length, "<head>" + head + "</head>");
            return "<head>" + head + "</head>" + html;
        }

        static string InsertBodyEnd(string html, string text)
        {
            var match = bodyEnd.Match(html);
            return match.Success ? html.Insert(match.Index, text) : html + text;
        }

        static string ReadScript()
        {
            using (var reader = new StreamReader(typeof(Html5Helper).Assembly.GetManifestResourceStream("Html5Helper.js")))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
