/*
 * Searches a product web service for a query and turns each returned item into a WebBook gathered
 * in Results. Searching clears earlier results, cleans up ISBN-like queries, fetches the page
 * chosen by ItemPage (writing the totals into TotalBaseBookInfos and TotalPages) and hands each
 * item to ItemToBaseBookInfo. That method builds the book with ConvertToBaseBookInfo, then, as the
 * Is* flags allow, adds data scraped from other pages: cover images and rating from the
 * search-inside JSON, genres from browse nodes, and tags and author pictures from HTML pages. The
 * Exception property is shared per-item state, reset before each item and copied onto the finished
 * book.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using MeltaDex.ReaderService.Models;
using AmazonNewApi.com.amazon.webservices;
using SoltaRia.GALRILOR.Domain;

namespace AmazonHelper
{
    /// <summary>
    /// Subclasses supply Name and Site; the URL templates and regex patterns below are public
    /// fields, so a subclass or caller can change them before a search runs.
    /// </summary>
    public abstract class AmazonBase : IPluginBase
    {
        public string SearchInsideAfter = "/ref=sib_dp_pt/102-4499764-9330511#reader-link";
        public string SearchInsideBefore = "http://www.amazon.com/gp/reader/";

        public string AMAZON_COM_WS = "https://ecs.amazonaws.com/onca/soap?Service=AWSECommerceService/2010-10-01";

        public string RegBookParamLine = "sitbBookData = {.*};";
        public string RegFrontCover = "\\[\"Front Cover\",(\\d+),1\\]";
        public string RegBackCover = "\\[\"Back Cover\",(\\d+),1\\]";

        /// <summary>
        /// {0} takes the item's ASIN; SearchInside parses the JSON answer for the rating, the cover
        /// page indexes and the image URL maps.
        /// </summary>
        public string BOOKDATA_JSON = "http://www.amazon.com/gp/search-inside/service-data?method=getBookData&asin={0}";
        /// <summary>
        /// {0} takes the ISBN10 value passed in by ItemToBaseBookInfo; SearchTags collects the
        /// tag="..." attributes of the returned page.
        /// </summary>
        public string TAGS_HTML = "http://www.amazon.com/gp/product/tags-on-product/{0}";
        /// <summary>
        /// {0} takes the ISBN10 value; SearchAuthors reads each img tag's src and alt from this
        /// page.
        /// </summary>
        public string AUTHORS_HTML = "http://www.amazon.com/gp/product/features/entity-teaser/books-entity-teaser-ajax.html?ASIN={0}";
        public string REQUEST_BOOK_URL = "http://www.amazon.com/reader/{0}?_encoding=UTF8";
        /// <summary>
        /// Group 1 is the back cover's page index and may be empty because \d* allows zero digits;
        /// e.g. ["Back Cover",12,3] yields "12".
        /// </summary>
        public string RegBackCoverPage = "\\[\"Back Cover\",(\\d*),\\d*\\]";
        /// <summary>
        /// Same as the back-cover pattern but for the front cover; ["Front Cover",5,2] yields "5".
        /// </summary>
        public string RegFrontCoverPage = "\\[\"Front Cover\",(\\d*),\\d*\\]";
        /// <summary>
        /// Formatted with a page index to build a pattern that pulls the quoted URL keyed by that
        /// index out of an image map; index 5 gives "5":"(.*?)", which lazily stops at the next
        /// quote.
        /// </summary>
        public string RegCover = "\"{0}\":\"(.*?)\"";

        public Encoding SiteEncoding = Encoding.GetEncoding("utf-8");
        /// <summary>
        /// Singleline lets the category block span line breaks; group 1 is everything up to the
        /// first closing div, which SearchSubjects splits into list items.
        /// </summary>
        public string RegCategory = "<h2>Look for Similar Items by Category</h2>(.*?)</div>";

        /// <summary>
        /// Cleared at the start of each Searching call and exposed through Results as this same
        /// list instance.
        /// </summary>
        private readonly List<WebBook> listBaseBookInfos = new List<WebBook>();

        /// <summary>
        /// Holds the message of a failure met while the current item is read; each item starts
        /// without one.
        /// </summary>
        private string Exception { get; set; }

        /// <summary>
        /// Set to true by the constructor; when true, each item costs one extra download of the
        /// search-inside JSON.
        /// </summary>
        public bool IsAdvancedSearch { get; set; }
        /// <summary>
        /// Chooses which image map SearchInside reads: the jumbo map when true, the large map
        /// otherwise.
        /// </summary>
        public bool IsJumbo { get; set; }
        public bool IsGetSubjects { get; set; }
        public bool IsGetTags { get; set; }
        public bool IsSearchAuthors { get; set; }

        public List<WebBook> Results
        {
            get
            {
                return listBaseBookInfos;
            }
        }

        

        /// <summary>
        /// Result page asked of the service; the constructor starts it at 1.
        /// </summary>
        public int ItemPage { get; set; }
        /// <summary>
        /// A plain field rather than an auto-property because Searching passes it as an out
        /// argument, which C# does not allow for properties.
        /// </summary>
        int totalBaseBookInfos;
        public int TotalBaseBookInfos
        {
            get { return totalBaseBookInfos; }
            set { totalBaseBookInfos = value; }
        }

        /// <summary>
        /// Also filled through an out argument of the search call.
        /// </summary>
        int totalPages;
        public int TotalPages
        {
            get { return totalPages; }
            set { totalPages = value; }
        }

        

        /// <summary>
        /// Defaults: first page, with the search-inside lookup switched on; the other flags stay
        /// false.
        /// </summary>
        protected AmazonBase()
        {
            ItemPage = 1;
            IsAdvancedSearch = true;
        }

        #region IPluginBase Members

        public virtual string Name
        {
            get { return string.Empty; }
        }

        public byte[] Icon
        {
            get { return Properties.Resources.amazon; }
        }

        public virtual bool IsChecked { get; set; }

        public virtual string Site { get; set; }

        /// <summary>
        /// Returns Site, which is null until a subclass or caller sets it.
        /// </summary>
        public override string ToString()
        {
            return Site;
        }

        public string Key { get; set; }

        #endregion

        /// <summary>
        /// Fills Results for one query; every per-item failure is caught, so one bad item does not
        /// stop the others.
        /// </summary>
        public void Searching(string searchquery)
        {
            // Cleared before the empty-query return, so an empty query leaves Results empty rather
            // than showing the last search.
            listBaseBookInfos.Clear();

            if (string.IsNullOrEmpty(searchquery))
            {
                return;
            }


            // The ISBN checks run on the raw input; when one accepts it, hyphens and spaces are
            // stripped, e.g. "978-0-306-40615-7" becomes "9780306406157"; any other query is only
            // trimmed.
            var query = searchquery.Trim();
            if (ISBN.CheckISBN10(searchquery) || ISBN.CheckISBN13(searchquery))
            {
                query = searchquery.Replace("-", string.Empty).Replace(" ", string.Empty).Trim();
            }

            // The two out arguments write straight into the backing fields of TotalBaseBookInfos
            // and TotalPages.
            var items = Search.GetSearchResult("YOUR_AWS_ACCESS_KEY", "YOUR_AWS_SECRET_KEY", query, AMAZON_COM_WS, ItemPage, out totalBaseBookInfos, out totalPages);
            // A null answer means nothing to convert, and Results stays empty.
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                try
                {
                    // Reset per item so a message from an earlier item never lands on a later
                    // book.
                    Exception = null;
                    ItemToBaseBookInfo(item);
                }
                catch (Exception ex)
                {
                    // When conversion throws, the message is stored, that book is not added, and
                    // the loop goes on to the next item.
                    Exception = ex.Message;
                }
            }
        }

        /// <summary>
        /// The order matters: SearchInside runs first so its cover wins, and the service's own
        /// large image is used only when SearchInside set none.
        /// </summary>
        private void ItemToBaseBookInfo(Item item)
        {
            var baseBookInfo = ConvertToBaseBookInfo(item);

            if (IsAdvancedSearch)
            {
                // Only {0} appears in the template, so the extra argument 1 has no effect on the
                // URL.
                var bookUrlAjax = string.Format(BOOKDATA_JSON, item.ASIN, 1);
                SearchInside(baseBookInfo, bookUrlAjax);
            }

            if (string.IsNullOrEmpty(baseBookInfo.LargeImage) && item.LargeImage != null)
            {
                baseBookInfo.LargeImage = item.LargeImage.URL;
            }

            // Each browse node becomes one path, root first, joined with "||"; e.g. node Mystery
            // under Fiction under Books gives "Books||Fiction||Mystery". Paths containing
            // "Specialty Boutique" are dropped.
            if (IsGetSubjects && item.BrowseNodes != null && item.BrowseNodes.BrowseNode != null)
            {
                foreach (var node in item.BrowseNodes.BrowseNode)
                {
                    var list = new List<string>();
                    FillGenres(node, list);
                    list.Add(node.Name);

                    var genre = string.Join("||", list);
                    if (!genre.Contains("Specialty Boutique"))
                    {
                        baseBookInfo.Genres.Add(genre);
                    }
                }
            }

            if (IsGetTags)
            {
                // The ISBN10 value fills the tag page URL; each tag found is appended in page
                // order, duplicates included.
                var tags = SearchTags(baseBookInfo.ISBN10);
                foreach (string tag in tags)
                {
                    baseBookInfo.Tags.Add(tag);
                }
            }

            if (IsSearchAuthors)
            {
                // Authors from the page are merged by case-insensitive name: a known author only
                // gets the page's image bytes, and an unknown name is appended as a new author.
                var authors = SearchAuthors(baseBookInfo.ISBN10);
                if (authors.Any())
                {
                    foreach (var baseAuthor in authors)
                    {
                        var author = baseBookInfo.BaseAuthors.FirstOrDefault(a => string.Equals(a.Name, baseAuthor.Name, StringComparison.OrdinalIgnoreCase));
                        if (author == null)
                        {
                            baseBookInfo.BaseAuthors.Add(baseAuthor);
                        }
                        else
                        {
                            author.ImageBytes = baseAuthor.ImageBytes;
                        }
                    }
                }
            }

            // Books without a title are never kept, whatever else was found.
            baseBookInfo.Exception = Exception;
            if (!string.IsNullOrEmpty(baseBookInfo.Title))
            {
                listBaseBookInfos.Add(baseBookInfo);
            }
        }

        /// <summary>
        /// Climbs the ancestor chain by taking only the first ancestor at each level (the loop
        /// breaks after one), inserting each name at the front so the root ends up first.
        /// </summary>
        private void FillGenres(BrowseNode node, IList<string> genres)
        {
            if (node != null && node.Ancestors != null)
            {
                foreach (var ancestor in node.Ancestors)
                {
                    genres.Insert(0, ancestor.Name);
                    FillGenres(ancestor, genres);
                    break; 
                }
            }
        }

        /// <summary>
        /// Maps the service's item attributes onto a new WebBook; it is static, so AmazonSimilar
        /// reuses it too. The publisher falls back to the manufacturer when empty, only the first
        /// editorial review becomes the description, and a language is set only for the entry typed
        /// "Original Language". It also downloads the thumbnail, so each call blocks on one HTTP
        /// request.
        /// </summary>
        public static WebBook ConvertToBaseBookInfo(Item item)
        {
            var res = new WebBook();

            if (item.ItemAttributes != null)
            {
                res.Title = item.ItemAttributes.Title;
                res.Edition = item.ItemAttributes.Edition;
                res.ISBN10 = item.ItemAttributes.ISBN;
                res.NumberOfPagesString = item.ItemAttributes.NumberOfPages;

                var publisher = item.ItemAttributes.Publisher;
                res.Publisher = string.IsNullOrEmpty(publisher) ? item.ItemAttributes.Manufacturer : publisher;
                if (item.EditorialReviews != null && item.EditorialReviews.Length != 0)
                {
                    res.Description = item.EditorialReviews[0].Content;
                }

                if (item.ItemAttributes.ListPrice != null)
                {
                    res.FormatedPrice = item.ItemAttributes.ListPrice.FormattedPrice;
                }

                res.ISBN13 = item.ItemAttributes.EAN;
                res.Format = item.ItemAttributes.Binding;
                res.PublishedDate = item.ItemAttributes.PublicationDate;

                if (item.ItemAttributes.PackageDimensions != null)
                {
                    if (item.ItemAttributes.PackageDimensions.Weight != null)
                    {
                        res.Weight = item.ItemAttributes.PackageDimensions.Weight.Value.ToString();
                    }

                    if (item.ItemAttributes.PackageDimensions.Height != null)
                    {
                        res.Height = item.ItemAttributes.PackageDimensions.Height.Value.ToString();
                    }

                    if (item.ItemAttributes.PackageDimensions.Length != null)
                    {
                        res.Length = item.ItemAttributes.PackageDimensions.Length.Value.ToString();
                    }

                    if (item.ItemAttributes.PackageDimensions.Width != null)
                    {
                        res.Width = item.ItemAttributes.PackageDimensions.Width.Value.ToString();
                    }
                }

                if (item.ItemAttributes.Author != null)
                {
                    foreach (var author in item.ItemAttributes.Author)
                    {
                        res.BaseAuthors.Add(new BaseAuthor(author));
                    }
                }

                if (item.ItemAttributes.Languages != null && item.ItemAttributes.Languages.Any())
                {
                    var language = item.ItemAttributes.Languages.FirstOrDefault(l => l.Type == "Original Language");
                    if (language != null)
                    {
                        res.Language = language.Name;
                    }
                }
            }

            // Prefers the medium image, then the small one; with neither, the empty URL makes
            // DownloadBytes return null, so ThumbBytes stays null.
            var imageUrl = item.MediumImage != null && !string.IsNullOrEmpty(item.MediumImage.URL)
                               ? item.MediumImage.URL
                               : item.SmallImage != null
                                     ? item.SmallImage.URL
                                     : string.Empty;
            res.ThumbBytes = Downloader.DownloadBytes(imageUrl);

            // Rewrites the tag parameter inside the URL-encoded detail link (%3D is an encoded
            // '='); a null DetailPageURL throws here.
            res.DetailUrl = item.DetailPageURL.Replace("tag%3Dws", "tag%3DYOUR_ASSOCIATE_TAG");

            return res;
        }

        /// <summary>
        /// Scrapes the product page's category block: each &lt;li&gt; turns into one string of its
        /// link texts joined with " / ", e.g. links Books and Fiction give "Books / Fiction"; an
        /// item with no links still adds an empty string.
        /// </summary>
        private string[] SearchSubjects(string ASIN)
        {
            var url = string.Format(REQUEST_BOOK_URL, ASIN, 1);
            var res = new List<string>();
            var pageDetailBook = Downloader.Download(url, SiteEncoding);

            var regCategory = new Regex(RegCategory, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var matchCategory = regCategory.Match(pageDetailBook);
            if (matchCategory.Success)
            {
                var catetg = matchCategory.Groups[1].Value;
                var regCategoryNode = new Regex("<li>(.*?)</li>", RegexOptions.Singleline);
                foreach (Match match in regCategoryNode.Matches(catetg))
                {
                    string cat = match.Groups[1].Value;
                    var regSubject = new Regex("<a href=\".*?\">(.*?)</a>", RegexOptions.Singleline);

                    var sb = new StringBuilder();
                    foreach (Match matchSubject in regSubject.Matches(cat))
                    {
                        var subject = matchSubject.Groups[1].Value;
                        if (sb.Length == 0)
                        {
                            sb.Append(subject);
                        }
                        else
                        {
                            sb.AppendFormat(" / {0}", subject);
                        }
                    }
                    res.Add(sb.ToString());
                }
            }

            return res.ToArray();
        }

        /// <summary>
        /// Returns every tag attribute value of the tag page in order; a page with no matches, or a
        /// failed download giving an empty string, gives an empty sequence.
        /// </summary>
        private IEnumerable<string> SearchTags(string asin)
        {
            var url = string.Format(TAGS_HTML, asin, 1);
            var res = new List<string>();
            var contentTagsPage = Downloader.Download(url, SiteEncoding);

            var regTags = new Regex("tag=\"(.*?)\"", RegexOptions.Singleline);

            foreach (Match match in regTags.Matches(contentTagsPage))
            {
                res.Add(match.Groups[1].Value);
            }

            return res.ToArray();
        }

        /// <summary>
        /// Each img tag with a src and an alt becomes one author whose name is the HTML-decoded alt
        /// text, e.g. "O&amp;#39;Brien" becomes "O'Brien".
        /// </summary>
        private List<BaseAuthor> SearchAuthors(string ASIN)
        {
            var res = new List<BaseAuthor>();

            var url = string.Format(AUTHORS_HTML, ASIN, 1);
            var resHtml = Downloader.Download(url, SiteEncoding);
            var regAuthors = new Regex("<img src=\"(.*?)\".*?alt=\"(.*?)\".*?/>", RegexOptions.Singleline);

            foreach (Match match in regAuthors.Matches(resHtml))
            {
                if (match.Groups.Count > 2)
                {
                    var author = new BaseAuthor();

                    author.Name = HttpUtility.HtmlDecode(match.Groups[2].Value);

                    var imageUrl = match.Groups[1].Value;
                    // Images whose URL contains "silhouette_teaser_100" are not downloaded, so
                    // those authors keep null image bytes.
                    if (!imageUrl.Contains("silhouette_teaser_100"))
                    {
                        author.ImageBytes = Downloader.DownloadBytes(imageUrl);
                    }

                    res.Add(author);
                }
            }

            return res;
        }

        /// <summary>
        /// Reads the search-inside JSON text with regexes only, with no JSON parsing. A star image
        /// URL like ".../ratings/stars-4-5.gif" gives the rating "4,5". The cover pages' indexes
        /// are then looked up in the chosen image map to set LargeImage and BackImage.
        /// </summary>
        private void SearchInside(BaseBook res, string url)
        {
            var pageDetailBook = Downloader.Download(url, SiteEncoding);

            var regRating = new Regex("http://.*?/ratings/stars-(\\d)-(\\d)\\.");
            var matchRating = regRating.Match(pageDetailBook);
            if (matchRating.Success && matchRating.Groups.Count > 2)
            {
                res.Rating = string.Format("{0},{1}", matchRating.Groups[1].Value, matchRating.Groups[2].Value);
            }

            var linkJumbo = string.Empty;
            if (IsJumbo)
            {
                // The lazy match stops at the first '}', so only a flat map of index-to-URL pairs
                // is captured.
                var regJumbo = new Regex("\"jumboImageUrls\":{(.*?)}");
                var matchJumbo = regJumbo.Match(pageDetailBook);
                if (matchJumbo.Success)
                {
                    linkJumbo = matchJumbo.Groups[1].Value;
                }
            }
            else
            {
                var regLarge = new Regex("\"largeImageUrls\":{(.*?)}");
                var matchLarge = regLarge.Match(pageDetailBook);
                if (matchLarge.Success)
                {
                    linkJumbo = matchLarge.Groups[1].Value;
                }
            }

            // The front cover's index is looked up in the captured map; with no map captured, no
            // cover is set.
            var regFC = new Regex(RegFrontCoverPage, RegexOptions.Multiline);
            var mFC = regFC.Match(pageDetailBook);
            if (mFC.Success && mFC.Groups.Count > 0)
            {
                string paramIndex = mFC.Groups[1].Value;
                if (!string.IsNullOrEmpty(linkJumbo))
                {
                    var regLJ = new Regex(string.Format(RegCover, paramIndex), RegexOptions.Multiline);
                    var mLJ = regLJ.Match(linkJumbo);
                    if (mLJ.Success && mLJ.Groups.Count > 0)
                    {
                        var paramJumbo = mLJ.Groups[1].Value;
                        res.LargeImage = paramJumbo.StartsWith("http://") || paramJumbo.StartsWith("https://") 
                            ? paramJumbo : string.Format("http:{0}", paramJumbo);
                    }
                }
            }

            // The back cover follows the same steps as the front cover, writing BackImage instead.
            var regBC = new Regex(RegBackCoverPage, RegexOptions.Multiline);
            var mBC = regBC.Match(pageDetailBook);
            if (mBC.Success && mBC.Groups.Count > 0)
            {
                string paramIndex = mBC.Groups[1].Value;
                if (!string.IsNullOrEmpty(linkJumbo))
                {
                    var regLJ = new Regex(string.Format(RegCover, paramIndex), RegexOptions.Multiline);
                    var mLJ = regLJ.Match(linkJumbo);
                    if (mLJ.Success && mLJ.Groups.Count > 0)
                    {
                        var paramJumbo = mLJ.Groups[1].Value;
                        res.BackImage = paramJumbo.StartsWith("http://") || paramJumbo.StartsWith("https://")
                            ? paramJumbo : string.Format("http:{0}", mLJ.Groups[1].Value);
                    }
                }
            }
        }
    }
}
