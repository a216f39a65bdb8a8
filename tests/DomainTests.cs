using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SoltaRia.GALRILOR.Domain;
using Xunit;

namespace Enterprise.Tests
{
    public class IsbnTests
    {
        [Theory]
        [InlineData("0306406152", true)]
        [InlineData("0-306-40615-2", true)]
        [InlineData("080442957X", true)]
        [InlineData("0306406153", false)]
        [InlineData("0123456789", false)]
        [InlineData("9780306406", false)]
        public void CheckISBN10(string isbn, bool valid)
        {
            Assert.Equal(valid, ISBN.CheckISBN10(isbn));
        }

        [Theory]
        [InlineData("9780306406157", true)]
        [InlineData("979-10-90636-07-1", true)]
        [InlineData("9780306406158", false)]
        [InlineData("9780000000002", false)]
        public void CheckISBN13(string isbn, bool valid)
        {
            Assert.Equal(valid, ISBN.CheckISBN13(isbn));
        }

        [Fact]
        public void ConvertsBothWays()
        {
            Assert.Equal("9780306406157", ISBN.ConvertISBN10ToISBN13("0-306-40615-2"));
            Assert.Equal("0306406152", ISBN.ConvertISBN13ToISBN10("9780306406157"));
            Assert.Equal("080442957X", ISBN.ConvertISBN13ToISBN10(ISBN.ConvertISBN10ToISBN13("080442957X")));
            Assert.Equal(string.Empty, ISBN.ConvertISBN13ToISBN10("9791090636071"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FindsIsbnsInTextWithCheckDigitX(bool isOnlyDigit)
        {
            var found = ISBN.GetISBN13sFromText("Dune, ISBN 0-8044-2957-X; also 978-0-306-40615-7 and 1234567890.", isOnlyDigit).ToList();

            Assert.Equal(new[] { ISBN.ConvertISBN10ToISBN13("080442957X"), "9780306406157" }, found);
            Assert.Null(ISBN.GetISBN13fromText("no number here", false));
        }
    }

    public class EntityTests
    {
        [Fact]
        public void AuthorNamePartsRebuildName()
        {
            var author = new Author();
            author.LastName = "Austen";
            author.FirstName = "Jane";

            Assert.Equal("Austen, Jane", author.Name);
            Assert.Equal("Jane Austen", author.FullName);
        }

        [Fact]
        public void BookKeepsIsbn10AndIsbn13InStep()
        {
            var book = new Book { ISBN10 = "0306406152" };
            Assert.Equal("9780306406157", book.ISBN13);

            book.ISBN13 = "9780804429573";
            Assert.Equal("080442957X", book.ISBN10);
        }

        [Fact]
        public void BookRaisesGenresWhenItsGenresChange()
        {
            var book = new Book();
            var raised = new List<string>();
            book.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            book.Genres.Add(new Genre { Name = "Fantasy" });

            Assert.Contains("Genres", raised);
            Assert.Equal("Fantasy", book.GenresLine);
        }

        [Fact]
        public void GenrePathRunsFromTheRoot()
        {
            var fiction = new Genre { Name = "Fiction" };
            var fantasy = new Genre { Name = "Fantasy", ParentGenre = fiction };
            var epic = new Genre { Name = "Epic", ParentGenre = fantasy };

            Assert.Equal("Fiction > Fantasy > Epic", epic.GenrePath);
        }

        [Fact]
        public void BookFileShowsItsSize()
        {
            Assert.Equal("0 bytes", new BookFile().FormatSize);
            Assert.Equal(string.Format("{0} KB", 1.5), new BookFile { Size = 1536 }.FormatSize);
        }

        [Fact]
        public void DriveLetterChangeIsNotified()
        {
            var drive = new Drive();
            var raised = new List<string>();
            drive.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            drive.Letter = "E:";

            Assert.Contains("DriveLetter", raised);
        }

        [Fact]
        public void ValidationReportsEachEntitysOwnMessages()
        {
            var errors = new List<ValidationResult>();
            Assert.False(Validator.TryValidateProperty(null, new ValidationContext(new Tag()) { MemberName = "Name" }, errors));
            Assert.Equal(SoltaRia.GALRILOR.Resources.Strings.TagMandatory, errors.Single().ErrorMessage);

            var book = new Book();
            Assert.False(book.Validate(new string('a', 256), "Title"));
            Assert.True(book.HasErrors);
            Assert.True(book.Validate("Dune", "Title"));
            Assert.False(book.HasErrors);

            var result = Book.ValidatePublishDate(new System.DateTime(1700, 1, 1), null);
            Assert.Contains("1700", result.ErrorMessage);
        }
    }
}
