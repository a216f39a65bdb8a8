using System.Collections.Generic;
using System.Linq;

namespace MeltaDex.ReaderService.Models
{
    /// <summary>
    /// A book's description as a web source gives it: plain texts as the source writes them, its
    /// authors, genres and tags, and the thumbnail's bytes.
    /// </summary>
    public class BaseBook
    {
        public string Title { get; set; }

        public string Edition { get; set; }

        public string ISBN10 { get; set; }

        public string ISBN13 { get; set; }

        public string NumberOfPagesString { get; set; }

        public string Publisher { get; set; }

        public string Description { get; set; }

        public string FormatedPrice { get; set; }

        public string Format { get; set; }

        public string PublishedDate { get; set; }

        public string Weight { get; set; }

        public string Height { get; set; }

        public string Length { get; set; }

        public string Width { get; set; }

        public string Language { get; set; }

        public string DetailUrl { get; set; }

        public string LargeImage { get; set; }

        public string BackImage { get; set; }

        public string Rating { get; set; }

        /// <summary>
        /// The message of a failure met while the book was read, or null.
        /// </summary>
        public string Exception { get; set; }

        public byte[] ThumbBytes { get; set; }

        public List<BaseAuthor> BaseAuthors { get; } = new List<BaseAuthor>();

        public List<string> Genres { get; } = new List<string>();

        public List<string> Tags { get; } = new List<string>();

        /// <summary>
        /// The authors' names, joined with ", ".
        /// </summary>
        public string AllAuthors => string.Join(", ", BaseAuthors.Select(a => a.Name));
    }
}
