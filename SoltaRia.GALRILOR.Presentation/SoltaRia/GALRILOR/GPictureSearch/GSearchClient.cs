using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace SoltaRia.GALRILOR.GPictureSearch
{
    /// <summary>
    /// Asks the image-search service at ServiceUri for a page of results and hands the answer on
    /// through SearchComplete, or the failure through SearchFailed; both are raised on a thread of
    /// the pool.
    /// </summary>
    public class GSearchClient
    {
        private static readonly HttpClient client = new HttpClient();

        public GSearchClient(string serviceUri)
        {
            ServiceUri = serviceUri;
        }

        public string ServiceUri { get; }

        public event EventHandler<SearchClientEventArgs> SearchComplete;
        public event EventHandler<SearchClientEventArgs> SearchFailed;

        public async void SearchAsync(string queryString)
        {
            var args = new SearchClientEventArgs();
            try
            {
                using (var response = await client.GetAsync(ServiceUri + "?" + queryString).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    args.SearchResult = new MemoryStream(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is InvalidOperationException || ex is TaskCanceledException)
            {
                args.Error = ex;
                SearchFailed?.Invoke(this, args);
                return;
            }
            SearchComplete?.Invoke(this, args);
        }

        /// <summary>
        /// The arguments as "name=value" pairs joined with '&amp;', each value escaped; an argument
        /// without a value is left out.
        /// </summary>
        public static string GetQueryString(Dictionary<string, string> args)
        {
            return string.Join("&", args.Where(a => a.Value != null).Select(a => a.Key + "=" + Uri.EscapeDataString(a.Value)));
        }
    }

    public class SearchClientEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public Stream SearchResult { get; set; }
    }
}
