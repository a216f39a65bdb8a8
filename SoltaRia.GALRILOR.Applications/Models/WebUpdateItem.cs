using System.Waf.Foundation;
using AmazonHelper;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Models
{
    /// <summary>
    /// A library book and the book found for it on the web.
    /// </summary>
    public class WebUpdateItem : Model
    {
        private WebBook webBook;
        private bool isChecked = true;

        public Book Book { get; set; }

        public WebBook WebBook
        {
            get { return webBook; }
            set { SetProperty(ref webBook, value); }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { SetProperty(ref isChecked, value); }
        }
    }
}
