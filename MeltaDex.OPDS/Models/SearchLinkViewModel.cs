/*
 * Search link whose own href is an Atom URL template.
 */
using System;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using MeltaDex.OPDS.Core;

namespace MeltaDex.OPDS.Models
{
    public class SearchLinkViewModel : LinkViewModel
    {
        public SearchLinkViewModel(SyndicationLink link, Uri rootUri) : base(link, rootUri)
        {
        }

        /// <summary>
        /// Trims and escapes the query into {searchTerms}, then strips any remaining brace
        /// placeholders; Uri must be non-null or this throws.
        /// </summary>
        public string GetSearchUri(string query)
        {
            var resultCleaned = query.Trim();
            return Regex.Replace(Regex.Replace(this.Uri.ToString(), "{searchTerms}", Uri.EscapeDataString(resultCleaned)), @"\{.+?\}", string.Empty);
        }
    }
}
