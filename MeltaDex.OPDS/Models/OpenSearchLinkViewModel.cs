/*
 * Handles search links that point to an OpenSearch description. The constructor downloads and
 * parses that document synchronously to find the Atom URL template, and GetSearchUri fills the
 * template with a query.
 */
using System;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace MeltaDex.OPDS.Models
{
    public class OpenSearchLinkViewModel : LinkViewModel
    {
        public OpenSearchLinkViewModel(SyndicationLink link, Uri rootUri) : base(link, rootUri)
        {
            this.FindSearchLink();
        }

        public Uri SearchUri { get; set; }

        private void FindSearchLink()
        {
            try
            {
                // Any failure, including a null Uri or a network or parse error, is written to the
                // console and leaves SearchUri null.
                using (XmlReader reader = XmlReader.Create(this.Uri.ToString()))
                {
                    XElement root = XElement.Load(reader);
                    XNamespace ns = root.Name.Namespace;

                    // Only the first Url element whose type is exactly application/atom+xml is
                    // used.
                    XElement firstHits = root.Elements(ns + "Url")
                        .FirstOrDefault(e => e.Attribute("type") != null && e.Attribute("type").Value ==
                                                   "application/atom+xml");


                    if (firstHits?.Attribute("template") != null)
                    {
                        SearchUri = new Uri(RootUri, firstHits.Attribute("template").Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public string GetSearchUri(string query)
        {
            var resultCleaned = query.Trim();
            if (this.SearchUri != null)
                return Regex.Replace(Regex.Replace(SearchUri.ToString(), "{searchTerms}", Uri.EscapeDataString(resultCleaned)), @"\{.+?\}", string.Empty);
            return query;
        }
    }
}
