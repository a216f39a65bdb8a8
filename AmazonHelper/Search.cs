/*
 * Wraps the Amazon product advertising SOAP service in four static book queries: a paged keyword
 * search, a similar-items search, a medium-detail search and a lookup by EAN. Each call builds a
 * new service proxy, points it at the given destination, attaches a policy made from an HMAC
 * assertion over the key id, secret code and associate tag, and sends one request. Results are the
 * Item array of the first Items block returned. Any exception is logged and gives null; in the
 * three searches a response without items gives an empty array, with the service's first error
 * logged when present. The shared logger is the only state across calls.
 */
using System;
using NLog;


namespace AmazonHelper
{
    public static class Search
    {
        /// <summary>
        /// Shared by all four methods; as a public mutable static field, replacing it redirects
        /// logging for every later call.
        /// </summary>
        public static Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// запрос по параметрам
        /// </summary>
        /// <param name="subscriptionsid">доступ к Amazon</param>
        /// <param name="securecode">код безопасности</param>
        /// <param name="query">параметры искомого книги, описание книги</param>
        /// <param name="destination">адрес по которому обращаемся к Amazon</param>
        /// <param name="ItemPage">На какой странице результатов поиска мы находимся</param>
        /// <param name="TotalResults">Общее количество найденных книг, установится после поиска</param>
        /// <param name="TotalPages">Всего страниц, установится после поиска</param>
        public static AmazonNewApi.com.amazon.webservices.Item[] GetSearchResult(string subscriptionsid, string securecode, string query, string destination, int ItemPage, out int TotalResults, out int TotalPages)
        {
            // Anything thrown while building the request, parsing the destination or calling the
            // service lands in the catch, which logs it and returns null with both totals zeroed.
            try
            {
                Logger.Info("Start AmazonHelper.GetSearchResult, Query - {0}", query);

                // A new proxy on each call, so no destination or policy carries over from an
                // earlier search.
                AmazonNewApi.com.amazon.webservices.AWSECommerceService service = new AmazonNewApi.com.amazon.webservices.AWSECommerceService();
                AmazonNewApi.com.amazon.webservices.ItemSearch search = new AmazonNewApi.com.amazon.webservices.ItemSearch();
                // The request body carries the same key id as the signing assertion below.
                search.AWSAccessKeyId = subscriptionsid;
                // The associate tag always comes from Constants, not from the caller.
                search.AssociateTag = Constants.ASSOCIATED_TAG;

                // The batch holds exactly one request, and only Request[0] is filled in.
                search.Request = new AmazonNewApi.com.amazon.webservices.ItemSearchRequest[1];

                search.Request[0] = new AmazonNewApi.com.amazon.webservices.ItemSearchRequest();

                // All four groups are requested together, so each returned item carries the
                // attributes, reviews and images these groups include.
                search.Request[0].ResponseGroup = new[] 
                { 
                    "ItemAttributes",
                    "EditorialReview",
                    "Images",
                    "Large"
                };

                // Restricting the index to Books keeps other product types out of the results.
                search.Request[0].SearchIndex = "Books";

                search.Request[0].Keywords = query;

                // The caller's page goes over as text, e.g. 3 becomes "3"; no range check is made
                // here, so an out-of-range page is left for the service to reject.
                search.Request[0].ItemPage = ItemPage.ToString();

                // A null or malformed destination throws here and ends in the catch, returning
                // null.
                service.Destination = new Uri(destination);

                // The assertion is built from the key id, the secret code and the associate tag,
                // the same values the request body carries.
                AmazonProductAdvtApi.AmazonHmacAssertion aha_frontend = new AmazonProductAdvtApi.AmazonHmacAssertion(subscriptionsid, securecode, Constants.ASSOCIATED_TAG);

                // The policy has to be set before the ItemSearch call below so the outgoing
                // message goes through it.
                service.SetPolicy(aha_frontend.Policy());

                AmazonNewApi.com.amazon.webservices.ItemSearchResponse searchresponse = service.ItemSearch(search);

                // Each test guards the next against a null reference or an empty array, so the
                // order of the checks matters.
                if (searchresponse != null && searchresponse.Items != null && searchresponse.Items.Length != 0 && searchresponse.Items[0].Item != null)
                {
                    // TryParse leaves the total at 0 when the text is missing or not a plain
                    // integer, e.g. "1,234" gives 0 because thousands separators are not accepted.
                    int.TryParse(searchresponse.Items[0].TotalResults, out TotalResults);
                    int.TryParse(searchresponse.Items[0].TotalPages, out TotalPages);

                    Logger.Info("Complete AmazonHelper.GetSearchResult, found {0}", searchresponse.Items[0].Item.Length);

                    return searchresponse.Items[0].Item;
                }
                // Reached when the first Items block has no Item array; only the first error
                // message is logged, at Info level, and the method then falls through to the empty
                // result.
                if (searchresponse != null && searchresponse.Items != null && searchresponse.Items.Length != 0)
                {
                    var request = searchresponse.Items[0].Request;
                    if (request != null && request.Errors != null && request.Errors.Length != 0)
                    {
                        Logger.Info("Error AmazonHelper.GetSearchResult: {0}", request.Errors[0].Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The out parameters must be assigned on every path, so they are zeroed before
                // returning null.
                TotalResults = 0;
                TotalPages = 0;
                return null;
            }
            // A response with no usable items ends here: zero totals and an empty array rather
            // than null, so callers can tell "nothing found" from an exception.
            TotalResults = 0;
            TotalPages = 0;
            return new AmazonNewApi.com.amazon.webservices.Item[0];
        }

        /// <summary>
        /// Возвращает похожие издания
        /// </summary>
        /// <param name="subscriptionsid">доступ к Amazon</param>
        /// <param name="securecode">код безопасности</param>
        /// <param name="query">ASINE необходимого издания</param>
        /// <param name="destination">адрес по которому обращаемся к Amazon</param>
        public static AmazonNewApi.com.amazon.webservices.Item[] GetSearchSimilar(string subscriptionsid, string securecode, string query, string destination)
        {
            try
            {
                Logger.Info("Start AmazonHelper.GetSearchResult, Query - {0}", query);

                AmazonNewApi.com.amazon.webservices.AWSECommerceService service = new AmazonNewApi.com.amazon.webservices.AWSECommerceService();
                AmazonNewApi.com.amazon.webservices.ItemSearch search = new AmazonNewApi.com.amazon.webservices.ItemSearch();
                search.AWSAccessKeyId = subscriptionsid;
                search.AssociateTag = Constants.ASSOCIATED_TAG;

                search.Request = new AmazonNewApi.com.amazon.webservices.ItemSearchRequest[1];

                search.Request[0] = new AmazonNewApi.com.amazon.webservices.ItemSearchRequest();

                // Only the Similarities group is requested, so returned items carry their
                // similar-product data and little else.
                search.Request[0].ResponseGroup = new[] { 
                    "Similarities"
                };

                search.Request[0].SearchIndex = "Books";

                // The value is sent as free-text Keywords of an item search, not as an item id
                // lookup.
                search.Request[0].Keywords = query;

                // Always the first page; there is no paging for similar items.
                search.Request[0].ItemPage = 1.ToString();

                service.Destination = new Uri(destination);

                AmazonProductAdvtApi.AmazonHmacAssertion aha_frontend = new AmazonProductAdvtApi.AmazonHmacAssertion(subscriptionsid, securecode, Constants.ASSOCIATED_TAG);

                service.SetPolicy(aha_frontend.Policy());

                AmazonNewApi.com.amazon.webservices.ItemSearchResponse searchresponse = service.ItemSearch(search);

                // The same guard chain as in GetSearchResult, but no totals are read or returned.
                if (searchresponse != null && searchresponse.Items != null && searchresponse.Items.Length != 0 && searchresponse.Items[0].Item != null)
                {
                    return searchresponse.Items[0].Item;
                }
                // Only the first service error is logged before falling through to the empty
                // array.
                if (searchresponse != null && searchresponse.Items != null && searchresponse.Items.Length != 0)
                {
                    var request = searchresponse.Items[0].Request;
                    if (request != null && request.Errors != null && request.Errors.Length != 0)
                    {
                        Logger.Info("Error AmazonHelper.GetSearchResult: {0}", request.Errors[0].Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Null marks an exception, as against the empty array returned for a response
                // without items.
                return null;
            }
            return new AmazonNewApi.com.amazon.webservices.Item[0];
        }

        /// <summary>
        /// Возвращает полную информацию о книге
        /// </summary>
        /// <param name="subscriptionsid">доступ к Amazon</param>
        /// <param name="securecode">код безопасности</param>
        /// <param name="query">ASINE необходимого издания</param>
        /// <param name="destination">адрес по которому обращаемся к Amazon</param>
        public static AmazonNewApi.com.amazon.webservices.Item[] GetSearchMedium(string subscriptionsid, string securecode, string query, string destination)
        {
            try
            {
                Logger.Info("Start AmazonHelper.GetSearchResult, Query - {0}", query);

                AmazonNewApi.com.amazon.webservices.AWSECommerceService service = new AmazonNewApi.com.amazon.webservices.AWSECommerceService();
                AmazonNewApi.com.amazon.webservices.ItemSearch search = new AmazonNewApi.com.amazon.webservices.ItemSearch();
                search.AWSAccessKeyId = subscriptionsid;
                search.AssociateTag = Constants.ASSOCIATED_TAG;

                search.Request = new AmazonNewApi.com.amazon.webservices.ItemSearchRequest[1];

                search.Request[0] = new AmazonNewApi.com.amazon.webservices.ItemSearchRequest();

                // A single Medium group, giving more detail per item than the similar-items
                // search.
                search.Request[0].ResponseGroup = new[] { 
                    "Medium"
                };

                search.Request[0].SearchIndex = "Books";

                // As in GetSearchSimilar, the value is matched as Keywords rather than looked up
                // as an id.
                search.Request[0].Keywords = query;

                search.Request[0].ItemPage = 1.ToString();

                service.Destination = new Uri(destination);

                AmazonProductAdvtApi.AmazonHmacAssertion aha_frontend = new AmazonProductAdvtApi.AmazonHmacAssertion(subscriptionsid, securecode, Constants.ASSOCIATED_TAG);

                service.SetPolicy(aha_frontend.Policy());

                AmazonNewApi.com.amazon.webservices.ItemSearchResponse searchresponse = service.ItemSearch(search);

                // Same guard chain as the other searches; a missing Item array falls through to
                // error logging.
                if (searchresponse != null && searchresponse.Items != null && searchresponse.Items.Length != 0 && searchresponse.Items[0].Item != null)
                {
                    return searchresponse.Items[0].Item;
                }
                if (searchresponse != null && searchresponse.Items != null && searchresponse.Items.Length != 0)
                {
                    var request = searchresponse.Items[0].Request;
                    if (request != null && request.Errors != null && request.Errors.Length != 0)
                    {
                        Logger.Info("Error AmazonHelper.GetSearchResult: {0}", request.Errors[0].Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Null on any exception; an empty response yields the empty array below instead.
                return null;
            }
            return new AmazonNewApi.com.amazon.webservices.Item[0];
        }

        /// <summary>
        /// Запрос по ISBN.ISBN должен быть длиной от 10 и 13 символов, не пробелы 
        /// </summary>
        public static AmazonNewApi.com.amazon.webservices.Item[] ItemLookUp(string subscriptionsid, string securecode, string query, string destination)
        {
            try
            {

                Logger.Info("Start AmazonHelper.GetSearchResult, Query - {0}", query);

                AmazonNewApi.com.amazon.webservices.AWSECommerceService service = new AmazonNewApi.com.amazon.webservices.AWSECommerceService();
                // The destination and signing policy are set before the request is built; only
                // their being set before the ItemLookup call matters.
                service.Destination = new Uri(destination);

                AmazonProductAdvtApi.AmazonHmacAssertion aha_frontend = new AmazonProductAdvtApi.AmazonHmacAssertion(subscriptionsid, securecode, Constants.ASSOCIATED_TAG);

                service.SetPolicy(aha_frontend.Policy());
                AmazonNewApi.com.amazon.webservices.ItemLookup search = new AmazonNewApi.com.amazon.webservices.ItemLookup();
                search.AWSAccessKeyId = subscriptionsid;
                search.AssociateTag = Constants.ASSOCIATED_TAG;

                AmazonNewApi.com.amazon.webservices.ItemLookupRequest request = new AmazonNewApi.com.amazon.webservices.ItemLookupRequest();

                // Exactly one id is looked up per call.
                request.ItemId = new string[] { query };
                // The id is read as an EAN; a 13-digit ISBN is a valid EAN, so such ISBNs can be
                // passed directly.
                request.IdType = AmazonNewApi.com.amazon.webservices.ItemLookupRequestIdType.EAN;
                search.Request = new AmazonNewApi.com.amazon.webservices.ItemLookupRequest[] { request };

                AmazonNewApi.com.amazon.webservices.ItemLookupResponse searchresponse = service.ItemLookup(search);

                // Only the Items array is checked, so a first block whose Item array is null is
                // returned as null, and service errors are not logged here.
                if (searchresponse != null && searchresponse.Items != null && searchresponse.Items.Length != 0)
                {
                    return searchresponse.Items[0].Item;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Logs and returns null on any exception, including a bad destination.
                return null;
            }
            // Reached only when the response or its Items array is null or empty.
            return new AmazonNewApi.com.amazon.webservices.Item[0];
        }
    }
}
