/*
 * Wraps GPictureSearch's event-based search in a Task. Each call makes a new client for the stored
 * address, wires its completion and failure events to a TaskCompletionSource and starts the
 * search. The task ends with the picture URLs in result order, or with the reported exception.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Presentation.GPictureSearch;

namespace SoltaRia.GALRILOR.Presentation.Services
{
    /// <summary>
    /// The web image search through GPictureSearch, at the address the settings name.
    /// </summary>
    [Export(typeof(IImageSearchService))]
    public class ImageSearchService : IImageSearchService
    {
        private readonly string serviceUri;

        /// <summary>
        /// MEF uses this parameterless constructor, which takes the address from the
        /// ImageSearchService setting; the other constructor takes any address.
        /// </summary>
        public ImageSearchService() : this(Properties.Settings.Default.ImageSearchService)
        {
        }

        public ImageSearchService(string serviceUri)
        {
            this.serviceUri = serviceUri;
        }

        public Task<IList<string>> SearchAsync(string terms)
        {
            var search = new GPictureSearch.GPictureSearch(serviceUri);
            var done = new TaskCompletionSource<IList<string>>();
            // The TrySet calls ignore a second outcome instead of throwing, so only the first
            // event counts.
            search.SearchComplete += (sender, e) => done.TrySetResult(e.Result.ResultPictures.Select(p => p.PictureURL).ToList());
            search.SearchFailed += (sender, e) => done.TrySetException(e.Ex);
            search.SearchAsync(new PictureSearchArgs { Terms = terms });
            return done.Task;
        }
    }
}
