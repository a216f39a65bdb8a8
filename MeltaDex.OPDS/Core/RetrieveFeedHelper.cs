/*
 * Downloads an OPDS feed over HTTP and parses it into a SyndicationFeed. The string overload
 * builds a Uri and delegates to the Uri overload. Both overloads catch every exception, publish an
 * ErrorMessage with FeedLoadingError through the IoC event aggregator on the UI thread, and return
 * null, so callers must handle a null feed. When the catalog has a credential, Basic
 * authentication is sent. If strict XML loading fails, the response is reloaded into an
 * XmlDocument, its content, summary, title and updated elements are rewritten, and the feed is
 * parsed again from that text.
 */
#region Usings

using MeltaDex.Core;
using MeltaDex.OPDS.Models;
using Caliburn.Micro;
using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel.Syndication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;

#endregion Usings

namespace MeltaDex.OPDS.Core
{
    public class RetrieveFeedHelper
    {
        public static async Task<SyndicationFeed> RetrieveFeedAsync(string uri, OPDSCatalog catalog, CancellationToken token)
        {
            try
            {
                // Any exception, including an invalid URI string, comes back as null after an
                // error message is published, as the Uri overload does.
                return await RetrieveFeedAsync(new Uri(uri), catalog, token);
            }
            catch (Exception e)
            {
                IoC.Get<IEventAggregator>().PublishOnUIThread(new ErrorMessage(Messages.FeedLoadingError, e.Message));
            }

            return null;
        }

        public static async Task<SyndicationFeed> RetrieveFeedAsync(Uri uri, OPDSCatalog catalog, CancellationToken token)
        {
            try
            {
                using HttpClient client = new HttpClient();
                // A null catalog or null credential sends the request without an Authorization
                // header.
                if (catalog?.Credential != null)
                {
                    // The header value is Base64 of "user:password" in UTF-8; for example, user
                    // "a" and password "b" give "a:b", which encodes to "YTpi".
                    byte[] authBytes = Encoding.UTF8.GetBytes(catalog.Credential.UserName + ":" + catalog.Credential.Password);
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(authBytes));
                }
                using HttpResponseMessage response = await client.GetAsync(uri, token);
                // A non-success status throws HttpRequestException, which the outer catch turns
                // into an error message and a null result.
                response.EnsureSuccessStatusCode();
                using (Stream stream = await response.Content.ReadAsStreamAsync())
                {
                    SyndicationFeed feed = null;
                    try
                    {
                        feed = SyndicationFeed.Load(XmlReader.Create(stream));
                    }
                    catch (XmlException)
                    {
                        // Rewinds to the start because the failed first parse has already consumed
                        // part of the stream.
                        stream.Position = 0;
                        XmlDocument doc = new XmlDocument {
                            XmlResolver = null
                        };
                        doc.Load(stream);
                        foreach (XmlNode node in doc.GetElementsByTagName("content"))
                        {
                            // Embedded markup in content and summary is HTML-encoded so it is kept
                            // as escaped text instead of child elements.
                            node.InnerXml = HttpUtility.HtmlEncode(node.InnerXml);
                        }
                        foreach (XmlNode node in doc.GetElementsByTagName("summary"))
                        {
                            node.InnerXml = HttpUtility.HtmlEncode(node.InnerXml);
                        }
                        foreach (XmlNode node in doc.GetElementsByTagName("title"))
                        {
                            // Uses InnerText, so any tags inside a title are dropped and only the
                            // text is encoded back.
                            node.InnerXml = HttpUtility.HtmlEncode(node.InnerText);
                        }
                        foreach (XmlNode node in doc.GetElementsByTagName("updated"))
                        {
                            var culture = CultureInfo.InvariantCulture;
                            DateTime result = DateTime.Now;
                            // A parseable date is rewritten in the RFC 3339 UTC form
                            // yyyy-MM-ddTHH:mm:ssZ.
                            if (DateTime.TryParse(node.InnerText, culture, DateTimeStyles.AdjustToUniversal, out result))
                            {
                                node.InnerXml = result.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // Unparseable dates fall back to the current UTC time.
                                node.InnerXml = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
                            }
                        }
                        stream.Position = 0;
                        // Parses again from the serialized rewritten document, not from the
                        // original stream.
                        feed = SyndicationFeed.Load(XmlReader.Create(new StringReader(doc.InnerXml)));
                    }
                    return feed;
                }
            }
            catch (Exception e)
            {
                IoC.Get<IEventAggregator>().PublishOnUIThread(new ErrorMessage(Messages.FeedLoadingError, e.Message));
            }
            return null;
        }
    }
}
