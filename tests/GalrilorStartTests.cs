using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Domain.Data;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The settings and the question service the presentation layer gives the controllers.
    /// </summary>
    internal class TestSettings : IUserSettingsService
    {
        public string LastOpenedDB { get; set; }

        public void Save()
        {
        }
    }

    internal class TestQuestions : IQuestionService
    {
        public List<string> Errors { get; } = new List<string>();

        public string FileToOpen { get; set; }

        public void ShowError(string message)
        {
            Errors.Add(message);
        }

        public string OpenSDFFile(string title)
        {
            return FileToOpen;
        }
    }

    [Trait("Category", "Sqlite")]
    public class GalrilorStartTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("galrilor").FullName;
        private readonly TestSettings settings = new TestSettings();
        private readonly TestQuestions questions = new TestQuestions();
        private IEntityService entityService;

        public void Dispose()
        {
            entityService?.Entities?.Dispose();
        }

        private EntityController Start()
        {
            entityService?.Entities?.Dispose();
            var container = new CompositionContainer(new AssemblyCatalog(typeof(EntityController).Assembly));
            container.ComposeExportedValue<IUserSettingsService>(settings);
            container.ComposeExportedValue<IQuestionService>(questions);
            var controller = container.GetExportedValue<EntityController>();
            entityService = container.GetExportedValue<IEntityService>();
            controller.Initialize();
            return controller;
        }

        [Fact]
        public void StartCreatesAndOpensANewLibrary()
        {
            settings.LastOpenedDB = Path.Combine(folder, "new.sdf");

            Start();

            Assert.True(File.Exists(settings.LastOpenedDB));
            Assert.Equal(settings.LastOpenedDB, entityService.LibraryPath);
            Assert.True(entityService.Entities.IsCompatible);
            Assert.Empty(entityService.Entities.Books);
            Assert.Empty(questions.Errors);
        }

        [Fact]
        public void BookWithAuthorIsSavedAndReadBack()
        {
            settings.LastOpenedDB = Path.Combine(folder, "books.sdf");
            Start();
            var book = new Book { Title = "Emma", ISBN10 = "0141439580", BookFull = new BookFull { Description = "A novel" } };
            book.Authors.Add(new Author { LastName = "Austen", FirstName = "Jane" });
            book.UpdateAuthors();
            entityService.Entities.Books.Add(book);
            entityService.Entities.SaveChanges();

            using (var entities = new BookLibraryEntities(LibraryFile.GetConnectionString(settings.LastOpenedDB)))
            {
                var saved = entities.Books.Include("Authors").Include("BookFull").Single();
                Assert.Equal("Emma", saved.Title);
                Assert.Equal("9780141439587", saved.ISBN13);
                Assert.Equal("Austen, Jane", saved.Authors.Single().Name);
                Assert.Equal("Jane Austen", saved.AuthorsLine);
                Assert.Equal("A novel", saved.BookFull.Description);
            }
        }

        [Fact]
        public void TheOpenedLibraryIsTheOneOpenedAtTheNextStart()
        {
            settings.LastOpenedDB = Path.Combine(folder, "first.sdf");
            var controller = Start();
            questions.FileToOpen = Path.Combine(folder, "second.sdf");

            controller.OpenLibrary();
            Assert.Equal(questions.FileToOpen, settings.LastOpenedDB);
            controller.Shutdown();

            Start();
            Assert.Equal(questions.FileToOpen, entityService.LibraryPath);
        }

        [Fact]
        public void AFileThatIsNoLibraryIsRefusedAndTheLibraryStaysOpen()
        {
            settings.LastOpenedDB = Path.Combine(folder, "kept.sdf");
            var controller = Start();
            questions.FileToOpen = Path.Combine(folder, "notes.sdf");
            File.WriteAllText(questions.FileToOpen, "These are notes, not a library.");

            controller.OpenLibrary();

            Assert.Contains(questions.FileToOpen, Assert.Single(questions.Errors));
            Assert.Equal(Path.Combine(folder, "kept.sdf"), entityService.LibraryPath);
            Assert.Equal(Path.Combine(folder, "kept.sdf"), settings.LastOpenedDB);
            Assert.Empty(entityService.Entities.Books.ToList());
        }
    }
}
