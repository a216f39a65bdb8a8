/*
 * Wraps a WebClient to fetch picture-search results asynchronously and report the outcome through
 * two events. Callers subscribe to SearchComplete and SearchFailed, then call SearchAsync, which
 * builds an absolute URI from the search arguments and starts the download. When the download
 * finishes, the completion handler puts either the response stream or the error into
 * SearchClientEventArgs and raises exactly one of the two events.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Kindlian;
using Kindlian.Views;
using Caliburn.Micro;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro.Controls;
using Kindlian.Properties;

namespace Kindlian.GPictureSearch
{
    class GSearchClient
    {  
        /// <summary>
        /// One WebClient serves every search, and its completion handler is attached once, in the
        /// constructor.
        /// </summary>
        private readonly WebClient _wc; 
        private GPictureSearch _searcher;
        private EventHandler<SearchClientEventArgs> _searchComplete;
        private EventHandler<SearchClientEventArgs> _searchFailed;

        /// <summary>
        /// A null searcher makes the constructor return early, leaving both _searcher and _wc
        /// unassigned.
        /// </summary>
        public GSearchClient(GPictureSearch searcher)
        {
            if (searcher == null)
            {
                return;
            }

            _searcher = searcher;
            _wc = new WebClient();
            _wc.OpenReadCompleted += _wc_OpenReadCompleted;
        }

        /// <summary>
        /// Returns once the request starts, and the outcome arrives later through
        /// _wc_OpenReadCompleted. Only a WebException thrown while starting is absorbed here;
        /// failures during the download reach SearchFailed.
        /// </summary>
        public void SearchAsync(GPictureSearch searcher, PictureSearchArgs args)
        {
            var searchUri = GetUri(searcher, args);

            try
            {
                _wc.OpenReadAsync(searchUri);
            }
            catch (WebException)
            {
            }
        }

        public event EventHandler<SearchClientEventArgs> SearchComplete
        {
            add
            {
                EventHandler<SearchClientEventArgs> handler = this._searchComplete;
                EventHandler<SearchClientEventArgs> assumed;
                // Lock-free add: the combined delegate is stored only if the field still holds the
                // value that was read. Otherwise CompareExchange returns the newer value and the
                // loop retries with it, so concurrent subscriptions are not lost.
                do
                {
                    assumed = handler;
                    EventHandler<SearchClientEventArgs> temp = (EventHandler<SearchClientEventArgs>)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this._searchComplete, temp, assumed);
                }
                while (handler != assumed);
            }
            remove
            {
                EventHandler<SearchClientEventArgs> handler = this._searchComplete;
                EventHandler<SearchClientEventArgs> assumed;
                do
                {
                    assumed = handler;
                    // Uses the same retry loop with Delegate.Remove; removing a handler that was
                    // never added leaves the list unchanged.
                    EventHandler<SearchClientEventArgs> temp = (EventHandler<SearchClientEventArgs>)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this._searchComplete, temp, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// Uses the same lock-free add and remove pattern as SearchComplete, applied to
        /// _searchFailed.
        /// </summary>
        public event EventHandler<SearchClientEventArgs> SearchFailed
        {
            add
            {
                EventHandler<SearchClientEventArgs> handler = this._searchFailed;
                EventHandler<SearchClientEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<SearchClientEventArgs> temp = (EventHandler<SearchClientEventArgs>)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this._searchFailed, temp, assumed);
                }
                while (handler != assumed);
            }
            remove
            {
                EventHandler<SearchClientEventArgs> handler = this._searchFailed;
                EventHandler<SearchClientEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<SearchClientEventArgs> temp = (EventHandler<SearchClientEventArgs>)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this._searchFailed, temp, assumed);
                }
                while (handler != assumed);
            }
        }

        protected void OnSearchComplete(SearchClientEventArgs e)
        {
            // The field is null while no handler is subscribed, so this check avoids invoking a
            // null delegate.
            if (_searchComplete != null)
            {
                _searchComplete(this, e);
            }
        }

        protected void OnSearchFailed(SearchClientEventArgs e)
        {
            if (_searchFailed != null)
            {
                _searchFailed(this, e);
            }
        }

        private Uri GetUri(GPictureSearch searcher, PictureSearchArgs args)
        {
            // Concatenates the string returned for 8944 with the query string from args. The
            // result must be an absolute URI, or the Uri constructor throws UriFormatException.
            return new Uri((btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(8944) + args.ToQueryString()), UriKind.Absolute);
        }

        private void _wc_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            SearchClientEventArgs args = new SearchClientEventArgs();

            // e.Result is read only in the success branch because reading it when Error is set
            // rethrows that error.
            if (e.Error == null)
            {
                args.e = null;
                // The response stream goes to SearchComplete handlers as it is, and nothing here
                // closes it.
                args.result = e.Result;
                this.OnSearchComplete(args);
            }
            else
            {
                args.e = e.Error;
                args.result = null;
                this.OnSearchFailed(args);
            }
        }

    }
}
