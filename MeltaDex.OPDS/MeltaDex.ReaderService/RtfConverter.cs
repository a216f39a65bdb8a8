using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace MeltaDex.ReaderService.Models.RTF
{
    /// <summary>
    /// Turns the HTML of a catalog entry into RTF text: paragraphs and line breaks, bold and italic,
    /// other tags dropped and entities decoded.
    /// </summary>
    public class RtfConverter
    {
        private static readonly Regex Tag = new Regex(@"<(/?)([a-zA-Z0-9]+)[^>]*?(/?)>", RegexOptions.Compiled);

        public string ConvertHTMLtoRTF(string html)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Segoe UI;}}\f0\fs20 ");
            var position = 0;
            foreach (Match match in Tag.Matches(html ?? string.Empty))
            {
                AppendText(rtf, html.Substring(position, match.Index - position));
                position = match.Index + match.Length;

                var closing = match.Groups[1].Value == "/";
                switch (match.Groups[2].Value.ToLowerInvariant())
                {
                    case "br":
                        rtf.Append(@"\line ");
                        break;
                    case "p":
                    case "div":
                    case "li":
                    case "h1":
                    case "h2":
                    case "h3":
                        if (closing) rtf.Append(@"\par ");
                        break;
                    case "b":
                    case "strong":
                        rtf.Append(closing ? @"\b0 " : @"\b ");
                        break;
                    case "i":
                    case "em":
                        rtf.Append(closing ? @"\i0 " : @"\i ");
                        break;
                }
            }
            AppendText(rtf, html?.Substring(position) ?? string.Empty);
            return rtf.Append('}').ToString();
        }

        /// <summary>
        /// Writes text with its white space collapsed, RTF's own characters escaped and characters
        /// beyond ASCII as \u codes.
        /// </summary>
        private static void AppendText(StringBuilder rtf, string text)
        {
            foreach (var c in Regex.Replace(WebUtility.HtmlDecode(text), @"\s+", " "))
            {
                if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                else if (c > 127) rtf.Append(@"\u").Append((short)c).Append('?');
                else rtf.Append(c);
            }
        }
    }
}
