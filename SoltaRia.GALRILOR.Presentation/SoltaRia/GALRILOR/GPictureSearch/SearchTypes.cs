using System;
using System.ComponentModel;
using System.Linq;

namespace SoltaRia.GALRILOR.GPictureSearch
{
    public enum SearchStatus
    {
        Completed,
        Error
    }

    /// <summary>
    /// How many results a page holds; undefined asks for a large page.
    /// </summary>
    public enum SearchResultSize
    {
        undefined,
        large
    }

    /// <summary>
    /// The kind of picture searched for; undefined asks for photos.
    /// </summary>
    public enum SearchImageType
    {
        undefined,
        photo
    }

    public enum SearchImageSize
    {
        All
    }

    public enum SearchImageColor
    {
        All
    }

    public enum SearchSafety
    {
        strict
    }

    /// <summary>
    /// The names of the image-search service's query arguments.
    /// </summary>
    public static class SearchQueryParams
    {
        public const string key = "key";
        public const string v = "v";
        public const string rsz = "rsz";
        public const string q = "q";
        public const string hl = "hl";
        public const string start = "start";
        public const string safe = "safe";
        public const string as_filetype = "as_filetype";
        public const string imgtype = "imgtype";
        public const string imgsz = "imgsz";
        public const string imgcolor = "imgcolor";
    }

    public static class EnumDescriptionExtensions
    {
        /// <summary>
        /// The text of the member's Description attribute, or the member's name when it has none.
        /// </summary>
        public static string ToEnumDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().FirstOrDefault();
            return description != null ? description.Description : value.ToString();
        }
    }
}
