using System.Collections.ObjectModel;

namespace SoltaRia.GALRILOR.GPictureSearch
{
    /// <summary>
    /// The pictures of one page of image-search results, in the service's order.
    /// </summary>
    public class GPictureResponse
    {
        public Collection<GPictureSearchEngineResult> ResultPictures { get; set; } = new Collection<GPictureSearchEngineResult>();
    }

    public class GPictureSearchEngineResult
    {
        public string PictureURL { get; set; }

        public string Title { get; set; }

        public string ThumbPictureURL { get; set; }
    }
}
