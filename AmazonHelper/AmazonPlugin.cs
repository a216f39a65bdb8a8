using System;

namespace AmazonHelper
{
    /// <summary>
    /// The search plugin the program loads: the product service at the address its setting
    /// names, and the product pages read for each book on that same host.
    /// </summary>
    public class AmazonPlugin : AmazonBase
    {
        private const string DefaultSite = "http://www.amazon.com";

        public AmazonPlugin(string serviceAddress)
        {
            var site = new Uri(serviceAddress).GetLeftPart(UriPartial.Authority);
            AMAZON_COM_WS = serviceAddress;
            BOOKDATA_JSON = BOOKDATA_JSON.Replace(DefaultSite, site);
            TAGS_HTML = TAGS_HTML.Replace(DefaultSite, site);
            AUTHORS_HTML = AUTHORS_HTML.Replace(DefaultSite, site);
            REQUEST_BOOK_URL = REQUEST_BOOK_URL.Replace(DefaultSite, site);
            Site = site;
            Key = "Amazon";
        }

        public override string Name
        {
            get { return "amazon"; }
        }
    }
}
