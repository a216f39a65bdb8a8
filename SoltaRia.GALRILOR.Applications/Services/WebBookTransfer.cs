using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using AmazonHelper;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The fields of a web book that can go into a library book.
    /// </summary>
    public enum WebField
    {
        Title, SubTitle, ISBN10, ISBN13, Pages, Edition, Weight, Height, Width, Length, Description,
        FrontCover, BackCover, Thumb, Authors, Genres, Publisher, Date, Binding, Price, Link, Language, Tags, Rating
    }

    /// <summary>
    /// Copies the chosen fields of a book found on the web into a library book: texts as they are
    /// (with SubTitle, a title "Title: Subtitle" split in two), numbers parsed, authors, genres,
    /// tags and the publisher matched by name among the open library's or made new, covers
    /// downloaded into the covers folder.
    /// </summary>
    [Export]
    public class WebBookTransfer
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly IEntityService entityService;

        [ImportingConstructor]
        public WebBookTransfer(IEntityService entityService)
        {
            this.entityService = entityService;
        }

        public static ISet<WebField> AllFields => new HashSet<WebField>((WebField[])Enum.GetValues(typeof(WebField)));

        /// <summary>
        /// Where downloaded covers go unless another folder is given: "Covers" beside the library.
        /// </summary>
        public string CoverFolder => Path.Combine(Path.GetDirectoryName(Path.GetFullPath(entityService.LibraryPath)), "Covers");

        public void Transfer(WebBook web, Book book, ICollection<WebField> fields, string coverFolder = null)
        {
            Func<WebField, string, bool> take = (field, value) => fields.Contains(field) && !string.IsNullOrWhiteSpace(value);
            if (take(WebField.Title, web.Title)) book.Title = web.Title;
            var parts = web.Title?.Split(new[] { ':' }, 2);
            if (take(WebField.SubTitle, web.Title) && parts.Length == 2)
            {
                book.Title = parts[0].Trim();
                book.SubTitle = parts[1].Trim();
            }
            if (take(WebField.ISBN10, web.ISBN10)) book.ISBN10 = web.ISBN10;
            if (take(WebField.ISBN13, web.ISBN13)) book.ISBN13 = web.ISBN13;
            if (take(WebField.Pages, web.NumberOfPagesString) && int.TryParse(web.NumberOfPagesString, out int pages)) book.Pages = pages;
            if (take(WebField.Edition, web.Edition) && short.TryParse(web.Edition, out short edition)) book.Edition = edition;
            if (take(WebField.Weight, web.Weight)) book.Weight = web.Weight;
            if (take(WebField.Height, web.Height)) book.Height = Number(web.Height);
            if (take(WebField.Width, web.Width)) book.Width = Number(web.Width);
            if (take(WebField.Length, web.Length)) book.Lenght = Number(web.Length);
            if (take(WebField.Description, web.Description)) book.Description = web.Description;
            if (take(WebField.Date, web.PublishedDate) && web.PubDate != DateTime.MinValue) book.PublishDate = web.PubDate;
            if (take(WebField.Binding, web.Format)) book.Format = web.Format;
            if (take(WebField.Price, web.FormatedPrice)) book.Price = web.FormatedPrice;
            if (take(WebField.Link, web.DetailUrl)) book.Link = web.DetailUrl;
            if (take(WebField.Language, web.Language)) book.Language = web.Language;
            if (take(WebField.Rating, web.Rating) && double.TryParse(web.Rating.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double rating))
            {
                book.Rating = (short)Math.Round(rating);
            }
            if (fields.Contains(WebField.Thumb) && web.ThumbBytes != null) book.Thumb = web.ThumbBytes;
            if (take(WebField.Publisher, web.Publisher))
            {
                book.Publisher = Find(entityService.Entities.Publishers, p => p.Name, web.Publisher) ?? new Publisher { Name = web.Publisher };
            }
            if (fields.Contains(WebField.Authors) && web.BaseAuthors.Any())
            {
                book.Authors.Clear();
                foreach (var name in web.BaseAuthors.Select(a => a.Name.Trim()).Distinct())
                {
                    book.Authors.Add(Find(entityService.Entities.Authors, a => a.FullName, name) ?? NewAuthor(name));
                }
                book.UpdateAuthors();
            }
            if (fields.Contains(WebField.Genres))
            {
                foreach (var name in web.Genres.Select(g => g.Split(new[] { "||" }, StringSplitOptions.None).Last()).Where(n => book.Genres.All(g => g.Name != n)))
                {
                    book.Genres.Add(Find(entityService.Entities.Genres, g => g.Name, name) ?? new Genre { Name = name });
                }
            }
            if (fields.Contains(WebField.Tags))
            {
                foreach (var name in web.Tags.Where(n => book.Tags.All(t => t.Name != n)))
                {
                    book.Tags.Add(Find(entityService.Entities.Tags, t => t.Name, name) ?? new Tag { Name = name });
                }
            }
            if (take(WebField.FrontCover, web.LargeImage))
            {
                SetCover(book, Download(web.LargeImage, coverFolder, book.BookId + "-front"), true);
            }
            if (take(WebField.BackCover, web.BackImage))
            {
                SetCover(book, Download(web.BackImage, coverFolder, book.BookId + "-back"), false);
            }
        }

        /// <summary>
        /// Saves the picture at the address into the folder (the covers folder when none is
        /// given) under the name, with the address's extension; null when it can't be had.
        /// </summary>
        public string Download(string address, string folder, string name)
        {
            try
            {
                var bytes = client.GetByteArrayAsync(address).GetAwaiter().GetResult();
                folder = string.IsNullOrEmpty(folder) ? CoverFolder : folder;
                Directory.CreateDirectory(folder);
                var extension = Path.GetExtension(new Uri(address).AbsolutePath);
                var path = Path.Combine(folder, name + (string.IsNullOrEmpty(extension) ? ".jpg" : extension));
                File.WriteAllBytes(path, bytes);
                return path;
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is IOException || ex is UriFormatException || ex is InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Makes the file the book's front or back cover, on the library's drive of its root.
        /// </summary>
        public void SetCover(Book book, string path, bool front)
        {
            if (path == null)
            {
                return;
            }
            var drive = DriveOf(path);
            if (front)
            {
                book.SetFrontCoverLocation(drive, path);
            }
            else
            {
                book.SetBackCoverLocation(drive, path);
            }
        }

        /// <summary>
        /// The library's drive of the file's root, made new when the library has none there.
        /// </summary>
        public Drive DriveOf(string path)
        {
            return entityService.Entities.DriveAt(path);
        }

        private static double? Number(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double value) ? value : (double?)null;
        }

        private static T Find<T>(System.Data.Entity.DbSet<T> set, Func<T, string> name, string value) where T : class
        {
            return set.Local.Concat(set).FirstOrDefault(item => string.Equals(name(item), value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// "Jane Austen" gives first name "Jane" and last name "Austen".
        /// </summary>
        private static Author NewAuthor(string name)
        {
            var space = name.LastIndexOf(' ');
            return space < 0 ? new Author { LastName = name, FirstName = null } : new Author { FirstName = name.Substring(0, space), LastName = name.Substring(space + 1) };
        }
    }
}
