// Replacement for the web image search that the cover search reads, bound to 127.0.0.1 and
// answering from its own pictures: a results page of links and thumbnails, and the pictures.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using ProductAdvertisingServer;

namespace ImageSearchServer
{
    public sealed class ImageServer : LocalHttpServer
    {
        private readonly string dataFolder;
        private readonly List<XElement> pictures;

        public ImageServer(string dataFolder, int port) : base(port)
        {
            this.dataFolder = dataFolder;
            pictures = XDocument.Load(Path.Combine(dataFolder, "pictures.xml")).Root.Elements("picture").ToList();
        }

        /// <summary>
        /// The address of the search, as the cover search's setting names it.
        /// </summary>
        public string SearchAddress => Address + "images";

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8281;
            var folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "PictureCatalogue");
            using (var server = new ImageServer(folder, port))
            {
                server.Start();
                Console.WriteLine("Image search at " + server.SearchAddress + "; Enter stops it.");
                Console.ReadLine();
            }
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            var picture = pictures.FirstOrDefault(p => path == "/pictures/" + (string)p.Attribute("id") + ".png"
                || path == "/thumbs/" + (string)p.Attribute("id") + ".png");
            if (path == "/images")
            {
                Write(response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(ResultsPage(request.QueryString)));
            }
            else if (picture != null)
            {
                Write(response, "image/png", File.ReadAllBytes(Path.Combine(dataFolder, (string)picture.Attribute("file"))));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        /// <summary>
        /// The pictures that have words of the query "q", those with most first, from the "start"
        /// index on: eight to a page when "rsz" is large, else four. Each result is a link to the
        /// picture and a table with its thumbnail.
        /// </summary>
        private string ResultsPage(System.Collections.Specialized.NameValueCollection query)
        {
            var words = (query["q"] ?? string.Empty).ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int start;
            int.TryParse(query["start"], out start);
            var found = pictures.Select(p => new { Picture = p, Hits = words.Count(((string)p.Attribute("words")).Split(' ').Contains) })
                .Where(p => p.Hits > 0).OrderByDescending(p => p.Hits).Select(p => p.Picture)
                .Skip(Math.Max(start, 0)).Take(query["rsz"] == "large" ? 8 : 4).ToList();

            var page = new StringBuilder("<html><body>");
            foreach (var picture in found)
            {
                var id = (string)picture.Attribute("id");
                page.Append("<a class=\"rg_l\" href=\"/imgres?imgurl=" + Uri.EscapeDataString(Address + "pictures/" + id + ".png"));
                if (picture.Attribute("page") != null)
                {
                    page.Append("&imgrefurl=" + Uri.EscapeDataString(Address + (string)picture.Attribute("page")));
                }
                page.Append("\"></a>");
            }
            foreach (var picture in found)
            {
                page.Append("<table><tr><td><img src=\"" + Address + "thumbs/" + (string)picture.Attribute("id") + ".png\"></td></tr></table>");
            }
            return page.Append("</body></html>").ToString();
        }
    }
}
