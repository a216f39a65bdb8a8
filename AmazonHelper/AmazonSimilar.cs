/*
 * Finds products similar to a query and reports each one as a WebBook through a background
 * worker's progress events, one service lookup per similar product.
 */
using System;
using System.Linq;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.Controls;
using AmazonNewApi.com.amazon.webservices;

namespace AmazonHelper
{
    public class AmazonSimilar
    {
        private readonly ExtendedBackgroundWorker worker;

        public AmazonSimilar(ExtendedBackgroundWorker worker)
        {
            this.worker = worker;
        }

        /// <summary>
        /// Cleans the query the same way as AmazonBase.Searching, takes the first result's similar
        /// products, and looks up each ASIN in turn; a null or empty result reports nothing.
        /// </summary>
        public void Find(string searchquery)
        {
            if (string.IsNullOrEmpty(searchquery))
            {
                return;
            }

            var query = searchquery.Trim();
            if (ISBN.CheckISBN10(searchquery) || ISBN.CheckISBN13(searchquery))
            {
                query = searchquery.Replace("-", string.Empty).Replace(" ", string.Empty).Trim();
            }

            var result = Search.GetSearchSimilar("YOUR_AWS_ACCESS_KEY", "YOUR_AWS_SECRET_KEY", query, 
                "https://ecs.amazonaws.com/onca/soap?Service=AWSECommerceService/2010-10-01");

            var item = result?.FirstOrDefault();
            if (item?.SimilarProducts != null)
            {
                foreach (var similarProduct in item.SimilarProducts)
                {
                    SearchBook(similarProduct.ASIN);
                }
            }
        }

        /// <summary>
        /// Sends the converted book as the user state of ReportProgress with a percentage of 0, so
        /// listeners receive it in the worker's ProgressChanged event.
        /// </summary>
        private void SearchBook(string asin)
        {
            var items = Search.GetSearchMedium("YOUR_AWS_ACCESS_KEY", "YOUR_AWS_SECRET_KEY", asin,
                "https://ecs.amazonaws.com/onca/soap?Service=AWSECommerceService/2010-10-01");
            var item = items?.FirstOrDefault();
            if (item != null)
            {
                var book = AmazonBase.ConvertToBaseBookInfo(item);
                if (book != null)
                {
                    worker.ReportProgress(0, book);
                }
            }
        }
    }
}
