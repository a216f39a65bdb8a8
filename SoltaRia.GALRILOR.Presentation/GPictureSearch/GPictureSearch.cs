/*
 * Runs a picture search through a GSearchClient and reports the outcome through its own events.
 * SearchAsync turns the caller's PictureSearchArgs into a query string and hands it to the client.
 * When the client completes, its result stream is parsed as HTML into a GPictureResponse, which
 * SearchComplete receives with Completed status. When the client fails, SearchFailed is raised
 * with Error status, no result and the client's exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using SoltaRia.GALRILOR.GPictureSearch;
using NLog;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.GPictureSearch
{
    public class GPictureSearch
    {
        /// <summary>
        /// The client is created once per instance, and its two events are wired to this object in
        /// the constructor.
        /// </summary>
        private readonly GSearchClient _client;

        /// <summary>
        /// Searches the image-search service that the settings name.
        /// </summary>
        public GPictureSearch()
            : this(SoltaRia.GALRILOR.Presentation.Properties.Settings.Default.ImageSearchService)
        {
        }

        public GPictureSearch(string serviceUri)
        {
            // The handlers are attached right after the client is created, before any SearchAsync
            // call, so no completion or failure goes unreported.
            _client = new GSearchClient(serviceUri);
            _client.SearchComplete += _client_SearchComplete;
            _client.SearchFailed += _client_SearchFailed;
        }

        public string ServiceURI
        {
             get{return _client.ServiceUri;}
        }

        /// <summary>
        /// The client's Error is passed on as the exception, with a null result.
        /// </summary>
        void _client_SearchFailed(object sender, SearchClientEventArgs e)
        {
            OnSearchFailed(new PictureSearchEventArgs(SearchStatus.Error, null, e.Error));
        }

        /// <summary>
        /// Args must not be null. ToQueryString also writes its defaults back into args, so the
        /// instance changes.
        /// </summary>
        public void SearchAsync(PictureSearchArgs args)
        {
            _client.SearchAsync(args.ToQueryString());
        }

        public event EventHandler<PictureSearchEventArgs> SearchComplete;
        public event EventHandler<PictureSearchEventArgs> SearchFailed;
        public event EventHandler<PictureSearchEventArgs> SearchProgressChanged;

        /// <summary>
        /// Raises the event only when a handler is attached; the null check avoids a
        /// NullReferenceException when nobody listens.
        /// </summary>
        protected void OnSearchComplete(PictureSearchEventArgs e)
        {
            if (SearchComplete != null) SearchComplete(this, e);
        }

        protected void OnSearchFailed(PictureSearchEventArgs e)
        {
            if (SearchFailed != null) SearchFailed(this, e);
        }

        protected void OnSearchProgressChanged(PictureSearchEventArgs e)
        {
            if (SearchProgressChanged != null)
                SearchProgressChanged(this, e);
        }

        protected GPictureResponse Deserialize(Stream result)
        {
            return DeserializeImpl<GPictureResponse>(result);
        }

        /// <summary>
        /// Ignores the stream and returns a new, empty GPictureResponse.
        /// </summary>
        protected GPictureResponse DeserializeImpl2<T>(Stream result)
            where T:GPictureResponse
        {
            return new GPictureResponse();
        }
       
        /// <summary>
        /// Loads the stream with HtmlAgilityPack. Anchors give full picture links and titles, and
        /// tables give thumbnails. The two are paired by index into one result per anchor.
        /// </summary>
        protected GPictureResponse DeserializeImpl<T>(Stream result)
           where T : GPictureResponse
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.Load(result);

            // The class test is a substring match, so any class value containing "rg_l" counts.
            var resultImageNodes = doc.DocumentNode.Descendants().Where
                                 (x => (x.Name == "a" && x.Attributes["class"] != null &&
                                 x.Attributes["class"].Value.Contains("rg_l"))
                           )

                                .ToList();
            // Takes every table in the document, nested ones included, in document order.
            var resultNodes= doc.DocumentNode.Descendants().Where(s => s.Name == "table").ToList();
            var sourceUrl = "";

            List<string> titleList = new List<string>();
            List<string> thumbList = new List<string>();
            List<string> picList = new List<string>();
            
            
            foreach (var node in resultImageNodes)
            {
                // The link is cut at its first '&', if any, URL-decoded, and the "/imgres?imgurl="
                // prefix is removed, which leaves the full picture URL.
                var str = node.Attributes["href"].Value;
                if (str.IndexOf("&") >= 0)
                    str = str.Substring(0, str.IndexOf("&"));

                str = System.Web.HttpUtility.UrlDecode(str);

                str = str.Replace("/imgres?imgurl=", "");

                sourceUrl = "";
                // Walks back from the end to the last '/' to keep the file name. For example
                // ".../a/pic.jpg" gives "gpj.cip", which is reversed back to "pic.jpg". The loop
                // stops before index 0, so a string with no '/' keeps everything but its first
                // character.
                for (int i = str.Length - 1; i > 0; i--)
                {
                    if (str[i] != '/')
                        sourceUrl += str[i];
                    else
                        break;
                }
                sourceUrl = new string(sourceUrl.Reverse().ToArray());

                // Titles and picture URLs are added together, one per anchor, so the same index
                // lines them up.
                titleList.Add(sourceUrl);
                picList.Add(str);
            }

            var _data = new Collection<GPictureSearchEngineResult>();

            foreach (var node in resultNodes)
            {
               // A table with no picture gives no thumbnail and keeps its place.
               var imgDiv=node.Descendants().Where(s=>s.Name=="img").FirstOrDefault();
               thumbList.Add(imgDiv?.Attributes["src"]?.Value);
            }
            
            // Link and table results are matched by position; a link past the last table has no
            // thumbnail.
            for (int i = 0; i < resultImageNodes.Count; i++)
            {
                GPictureSearchEngineResult item = new GPictureSearchEngineResult();
                item.PictureURL = picList[i];
                item.Title = titleList[i];
                item.ThumbPictureURL = i < thumbList.Count ? thumbList[i] : null;

               _data.Add(item);
            }
            // Only ResultPictures is set on the response.
            return new GPictureResponse { ResultPictures=_data };
        }

        private void _client_SearchComplete(object sender, SearchClientEventArgs e)
        {
            // Deserialize runs in this handler without a try block, so an exception while parsing
            // leaves this method instead of raising SearchFailed.
            GPictureResponse result = Deserialize(e.SearchResult);
            
            OnSearchComplete(new PictureSearchEventArgs(SearchStatus.Completed, result,null));
        }
    }
}
