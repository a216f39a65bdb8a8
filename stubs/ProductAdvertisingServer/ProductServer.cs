// Replacement for the retired product-advertising web service (SOAP ItemSearch and ItemLookup)
// and the product pages the search plugin reads, bound to 127.0.0.1 and answering from its own
// catalogue file. It is not the maker's service: only the operations and fields the plugin uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace ProductAdvertisingServer
{
    public sealed class ProductServer : LocalHttpServer
    {
        public const int PageSize = 10;
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://webservices.amazon.com/AWSECommerceService/2011-08-01";
        private static readonly XNamespace Security = "http://security.amazonaws.com/doc/2007-01-01/";

        private readonly string dataFolder;
        private readonly List<XElement> books;

        /// <summary>
        /// Serves the catalogue.xml of dataFolder, and the pictures beside it, at
        /// http://127.0.0.1:port/.
        /// </summary>
        public ProductServer(string dataFolder, int port) : base(port)
        {
            this.dataFolder = dataFolder;
            books = XDocument.Load(Path.Combine(dataFolder, "catalogue.xml")).Root.Elements("book").ToList();
        }

        /// <summary>
        /// The address of the SOAP service, as the plugin's setting names it.
        /// </summary>
        public string ServiceAddress => Address + "onca/soap?Service=AWSECommerceService";

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8280;
            var folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "ProductCatalogue");
            using (var server = new ProductServer(folder, port))
            {
                server.Start();
                Console.WriteLine("Product service at " + server.ServiceAddress + "; Enter stops it.");
                Console.ReadLine();
            }
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path == "/onca/soap")
            {
                XDocument envelope;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    envelope = XDocument.Load(reader);
                }
                Write(response, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(AnswerSoap(envelope).ToString()));
            }
            else if (path.StartsWith("/images/", StringComparison.Ordinal) && File.Exists(Path.Combine(dataFolder, Path.GetFileName(path))))
            {
                Write(response, "image/png", File.ReadAllBytes(Path.Combine(dataFolder, Path.GetFileName(path))));
            }
            else if (path == "/gp/search-inside/service-data" && Find(request.QueryString["asin"]) is XElement book)
            {
                Write(response, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(BookData(book)));
            }
            else if (path.StartsWith("/gp/product/tags-on-product/", StringComparison.Ordinal) && Find(path.Substring(28)) is XElement tagged)
            {
                var tags = tagged.Elements("tag").Select(t => "<span tag=\"" + WebUtility.HtmlEncode(t.Value) + "\"></span>");
                Write(response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><body>" + string.Concat(tags) + "</body></html>"));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        private XElement Find(string id)
        {
            return books.FirstOrDefault(b => (string)b.Attribute("asin") == id || (string)b.Attribute("isbn") == id || (string)b.Attribute("ean") == id);
        }

        /// <summary>
        /// The "search inside" data of a book: its star picture and the addresses of its cover
        /// pages, the front cover as page 1 and the back cover as page 2.
        /// </summary>
        private string BookData(XElement book)
        {
            var text = new StringBuilder("sitbBookData = {");
            if (book.Attribute("rating") != null)
            {
                text.Append("\"starsImage\":\"" + Address + "ratings/stars-" + (string)book.Attribute("rating") + ".gif\",");
            }
            var pages = new List<string>();
            var urls = new List<string>();
            foreach (var cover in new[] { "front", "back" }.Where(c => book.Attribute(c) != null))
            {
                var page = pages.Count + 1;
                pages.Add("[\"" + (cover == "front" ? "Front" : "Back") + " Cover\"," + page + ",1]");
                urls.Add("\"" + page + "\":\"" + Address + "images/" + (string)book.Attribute(cover) + "\"");
            }
            text.Append("\"pages\":[" + string.Join(",", pages) + "],");
            text.Append("\"largeImageUrls\":{" + string.Join(",", urls) + "},");
            text.Append("\"jumboImageUrls\":{" + string.Join(",", urls) + "}};");
            return text.ToString();
        }

        private XDocument AnswerSoap(XDocument envelope)
        {
            var operation = envelope.Root.Element(Soap + "Body").Elements().First();
            var header = envelope.Root.Element(Soap + "Header");
            var signedKey = (string)header?.Element(Security + "AWSAccessKeyId");
            var requests = operation.Elements(Ns + "Request").ToList();

            var answers = new List<XElement>();
            if (header?.Element(Security + "Signature") == null || signedKey != (string)operation.Element(Ns + "AWSAccessKeyId"))
            {
                answers.Add(Error("AWS.InvalidParameterValue", "The request is not signed with the access key id it names."));
            }
            else if (operation.Name == Ns + "ItemSearch")
            {
                answers.AddRange(requests.Select(ItemSearch));
            }
            else if (operation.Name == Ns + "ItemLookup")
            {
                answers.AddRange(requests.Select(ItemLookup));
            }
            else
            {
                answers.Add(Error("AWS.InvalidOperationParameter", "The operation " + operation.Name.LocalName + " is not valid."));
            }
            return new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                new XElement(Ns + operation.Name.LocalName + "Response", answers))));
        }

        private static XElement Error(string code, string message)
        {
            return new XElement(Ns + "Items", new XElement(Ns + "Request",
                new XElement(Ns + "Errors", new XElement(Ns + "Error", new XElement(Ns + "Code", code), new XElement(Ns + "Message", message)))));
        }

        /// <summary>
        /// The books whose title, authors, publisher or numbers hold every word of the keywords,
        /// ten to a page.
        /// </summary>
        private XElement ItemSearch(XElement request)
        {
            var words = ((string)request.Element(Ns + "Keywords") ?? string.Empty).ToLowerInvariant()
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var found = books.Where(b => words.Length > 0 && words.All(SearchText(b).Contains)).ToList();
            int page;
            if (!int.TryParse((string)request.Element(Ns + "ItemPage"), out page) || page < 1)
            {
                page = 1;
            }
            if (found.Count == 0)
            {
                return Error("AWS.ECommerceService.NoExactMatches", "We did not find any matches for your request.");
            }
            var groups = request.Elements(Ns + "ResponseGroup").Select(g => g.Value).ToList();
            return new XElement(Ns + "Items",
                new XElement(Ns + "TotalResults", found.Count),
                new XElement(Ns + "TotalPages", (found.Count + PageSize - 1) / PageSize),
                found.Skip((page - 1) * PageSize).Take(PageSize).Select(b => Item(b, groups)));
        }

        private static string SearchText(XElement book)
        {
            return string.Join(" ", new[] { "title", "publisher", "isbn", "ean" }.Select(a => (string)book.Attribute(a))
                .Concat(book.Elements("author").Select(a => a.Value))).ToLowerInvariant();
        }

        private XElement ItemLookup(XElement request)
        {
            var idType = (string)request.Element(Ns + "IdType");
            var items = request.Elements(Ns + "ItemId").Select(id => books.FirstOrDefault(b =>
                (string)b.Attribute(idType == "EAN" ? "ean" : idType == "ISBN" ? "isbn" : "asin") == id.Value)).Where(b => b != null).ToList();
            if (items.Count == 0)
            {
                return Error("AWS.InvalidParameterValue", "The item id is not valid for this request.");
            }
            return new XElement(Ns + "Items", items.Select(b => Item(b, new List<string> { "Large" })));
        }

        private XElement Item(XElement book, ICollection<string> groups)
        {
            Func<string[], bool> has = names => names.Any(groups.Contains);
            var asin = (string)book.Attribute("asin");
            var item = new XElement(Ns + "Item", new XElement(Ns + "ASIN", asin),
                new XElement(Ns + "DetailPageURL", Address + "dp/" + asin + "?tag%3Dws"));
            if (has(new[] { "Images", "Medium", "Large" }) && book.Attribute("front") != null)
            {
                var url = Address + "images/" + (string)book.Attribute("front");
                item.Add(new[] { "SmallImage", "MediumImage", "LargeImage" }.Select(n => new XElement(Ns + n, new XElement(Ns + "URL", url))));
            }
            if (has(new[] { "ItemAttributes", "Medium", "Large" }))
            {
                item.Add(Attributes(book));
            }
            if (has(new[] { "Similarities", "Large" }) && book.Attribute("similar") != null)
            {
                item.Add(new XElement(Ns + "SimilarProducts", ((string)book.Attribute("similar")).Split(' ')
                    .Select(a => new XElement(Ns + "SimilarProduct", new XElement(Ns + "ASIN", a)))));
            }
            if (has(new[] { "EditorialReview", "Medium", "Large" }) && book.Element("description") != null)
            {
                item.Add(new XElement(Ns + "EditorialReviews", new XElement(Ns + "EditorialReview",
                    new XElement(Ns + "Content", book.Element("description").Value))));
            }
            if (has(new[] { "BrowseNodes", "Large" }))
            {
                item.Add(new XElement(Ns + "BrowseNodes", book.Elements("node").Select(n => Node(n.Value.Split('/')))));
            }
            return item;
        }

        /// <summary>
        /// A browse node named by the last part of the path, whose ancestor is the rest of it.
        /// </summary>
        private static XElement Node(string[] path)
        {
            var node = new XElement(Ns + "BrowseNode", new XElement(Ns + "Name", path[path.Length - 1]));
            if (path.Length > 1)
            {
                node.Add(new XElement(Ns + "Ancestors", Node(path.Take(path.Length - 1).ToArray())));
            }
            return node;
        }

        private static XElement Attributes(XElement book)
        {
            Func<string, string, XElement> text = (attribute, name) =>
                book.Attribute(attribute) == null ? null : new XElement(Ns + name, (string)book.Attribute(attribute));
            Func<string, string, XElement> size = (attribute, units) =>
                book.Attribute(attribute) == null ? null : new XElement(Ns + (char.ToUpperInvariant(attribute[0]) + attribute.Substring(1)),
                    new XAttribute("Units", units), (string)book.Attribute(attribute));
            return new XElement(Ns + "ItemAttributes",
                book.Elements("author").Select(a => new XElement(Ns + "Author", a.Value)),
                text("binding", "Binding"), text("ean", "EAN"), text("edition", "Edition"), text("isbn", "ISBN"),
                book.Attribute("language") == null ? null : new XElement(Ns + "Languages", new XElement(Ns + "Language",
                    new XElement(Ns + "Name", (string)book.Attribute("language")), new XElement(Ns + "Type", "Original Language"))),
                book.Attribute("price") == null ? null : new XElement(Ns + "ListPrice", new XElement(Ns + "FormattedPrice", (string)book.Attribute("price"))),
                text("publisher", "Manufacturer"), text("pages", "NumberOfPages"),
                new XElement(Ns + "PackageDimensions", size("height", "inches"), size("length", "inches"), size("weight", "pounds"), size("width", "inches")),
                text("date", "PublicationDate"), text("publisher", "Publisher"), text("title", "Title"));
        }
    }
}
