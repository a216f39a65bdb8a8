/*
 * Checks how the entity controller starts on a library file, saves a book with its derived fields,
 * remembers the last opened library and refuses a file that is no library. Each test builds a
 * GalrilorTestHost, whose constructor already opens or creates the file named in its settings, so
 * every assertion starts from an open library.
 */
using System.IO;
using System.Linq;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Domain.Data;
using Xunit;

namespace Enterprise.Tests
{
    [Trait("Category", "Sqlite")]
    public class GalrilorStartTests
    {
        [Fact]
        public void StartCreatesAndOpensANewLibrary()
        {
            // The file does not exist beforehand; starting on it creates it and records its path
            // in the settings.
            using (var host = new GalrilorTestHost("new.sdf"))
            {
                Assert.True(File.Exists(host.Settings.LastOpenedDB));
                Assert.Equal(host.Settings.LastOpenedDB, host.Get<IEntityService>().LibraryPath);
                Assert.True(host.Entities.IsCompatible);
                Assert.Empty(host.Entities.Books);
                Assert.Empty(host.Questions.Errors);
            }
        }

        [Fact]
        public void BookWithAuthorIsSavedAndReadBack()
        {
            using (var host = new GalrilorTestHost())
            {
                var book = new Book { Title = "Emma", ISBN10 = "0141439580", BookFull = new BookFull { Description = "A novel" } };
                book.Authors.Add(new Author { LastName = "Austen", FirstName = "Jane" });
                // Called before saving so the derived AuthorsLine, Jane Austen, is stored with the
                // book.
                book.UpdateAuthors();
                host.Entities.Books.Add(book);
                host.Entities.SaveChanges();

                // A second context on the same file reads from the database rather than from the
                // first context's tracked objects.
                using (var entities = new BookLibraryEntities(LibraryFile.GetConnectionString(host.Settings.LastOpenedDB)))
                {
                    var saved = entities.Books.Include("Authors").Include("BookFull").Single();
                    Assert.Equal("Emma", saved.Title);
                    // Expected from ISBN10 by the ISBN rules: prefix 978, drop the old check digit
                    // and compute a new one, here 7.
                    Assert.Equal("9780141439587", saved.ISBN13);
                    Assert.Equal("Austen, Jane", saved.Authors.Single().Name);
                    Assert.Equal("Jane Austen", saved.AuthorsLine);
                    Assert.Equal("A novel", saved.BookFull.Description);
                }
            }
        }

        [Fact]
        public void TheOpenedLibraryIsTheOneOpenedAtTheNextStart()
        {
            TestSettings settings;
            string second;
            using (var host = new GalrilorTestHost("first.sdf"))
            {
                settings = host.Settings;
                // Opening a path with no file yet makes it the open library and updates
                // LastOpenedDB.
                second = host.Questions.FileToOpen = Path.Combine(host.Folder, "second.sdf");
                host.Get<EntityController>().OpenLibrary();
                Assert.Equal(second, settings.LastOpenedDB);
            }

            // Reusing the settings object stands in for a restart, so the new host opens the
            // second library, not the first.
            using (var host = new GalrilorTestHost(settings: settings))
            {
                Assert.Equal(second, host.Get<IEntityService>().LibraryPath);
            }
        }

        [Fact]
        public void AFileThatIsNoLibraryIsRefusedAndTheLibraryStaysOpen()
        {
            using (var host = new GalrilorTestHost("kept.sdf"))
            {
                string kept = host.Settings.LastOpenedDB;
                host.Questions.FileToOpen = Path.Combine(host.Folder, "notes.sdf");
                // Plain text under an .sdf name, so only its content shows it is no library.
                File.WriteAllText(host.Questions.FileToOpen, "These are notes, not a library.");

                host.Get<EntityController>().OpenLibrary();

                Assert.Contains(host.Questions.FileToOpen, Assert.Single(host.Questions.Errors));
                Assert.Equal(kept, host.Get<IEntityService>().LibraryPath);
                Assert.Equal(kept, host.Settings.LastOpenedDB);
                // Listing the books still works on the kept library, which holds none.
                Assert.Empty(host.Entities.Books.ToList());
            }
        }
    }
}
