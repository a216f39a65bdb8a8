using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// What the check found for one book.
    /// </summary>
    public class ISBNCheckResult
    {
        public ISBNCheckResult(Book book, bool isValid, string message)
        {
            Book = book;
            IsValid = isValid;
            Message = message;
        }

        public Book Book { get; }

        public bool IsValid { get; }

        public string Message { get; }
    }

    /// <summary>
    /// Checks the ISBNs of the selected books, or of all books of the list when none is
    /// selected, by the domain's ISBN rules: the book in hand, the progress and each book's result.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class CheckISBNViewModel : ViewModel<ICheckISBNView>
    {
        private readonly IReadOnlyList<Book> books;
        private Book currentBook;
        private int progress;
        private string message;
        private IReadOnlyList<ISBNCheckResult> results = new ISBNCheckResult[0];

        [ImportingConstructor]
        public CheckISBNViewModel(ICheckISBNView view, SelectionService selectionService) : base(view)
        {
            books = (selectionService.SelectedBooks.Any() ? selectionService.SelectedBooks : selectionService.Books).ToList();
        }

        public int Count => books.Count;

        public Book CurrentBook
        {
            get { return currentBook; }
            private set { SetProperty(ref currentBook, value); }
        }

        public int Progress
        {
            get { return progress; }
            private set { SetProperty(ref progress, value); }
        }

        public string Message
        {
            get { return message; }
            private set { SetProperty(ref message, value); }
        }

        public IReadOnlyList<ISBNCheckResult> Results
        {
            get { return results; }
            private set { SetProperty(ref results, value); }
        }

        public Task CheckAsync()
        {
            return Task.Run(Check);
        }

        public void Check()
        {
            var found = new List<ISBNCheckResult>();
            foreach (Book book in books)
            {
                CurrentBook = book;
                ISBNCheckResult result = Check(book);
                found.Add(result);
                Message = result.Message;
                Progress = found.Count;
            }
            Results = found;
            Message = string.Format(Properties.Resources.ISBNCheckDone, found.Count(r => !r.IsValid), found.Count);
        }

        private static ISBNCheckResult Check(Book book)
        {
            if (!string.IsNullOrEmpty(book.ISBN10) && !ISBN.CheckISBN10(book.ISBN10))
            {
                return new ISBNCheckResult(book, false, string.Format(Properties.Resources.ISBNNotValid, book.ISBN10));
            }
            if (!string.IsNullOrEmpty(book.ISBN13) && !ISBN.CheckISBN13(book.ISBN13))
            {
                return new ISBNCheckResult(book, false, string.Format(Properties.Resources.ISBNNotValid, book.ISBN13));
            }
            bool hasISBN = !string.IsNullOrEmpty(book.ISBN10) || !string.IsNullOrEmpty(book.ISBN13);
            return new ISBNCheckResult(book, true, hasISBN ? Properties.Resources.ISBNValid : Properties.Resources.ISBNMissing);
        }
    }
}
