using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;
using Xceed.Wpf.AvalonDock.Layout;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The trait lets a test runner pick or skip these tests by category, since each one creates
    /// and opens a library file on disk.
    /// </summary>
    [Trait("Category", "Sqlite")]
    public class GalrilorPaneTests
    {
        /// <summary>
        /// Stands in for the WPF views of the panes, of the navigation pane and of the letters.
        /// </summary>
        private sealed class TestPaneView : IAuthorsPaneView, IGenresPaneView, IPublishersPaneView, ISeriesPaneView, ITagsPaneView, ITitlesPaneView,
            IYearsPaneView, IExtensionPaneView, IHistoryPaneView, ILocationPaneView, IQueriesPaneView, IRatingPaneView, INavigationPaneView, IFilterView
        {
            public object DataContext { get; set; }

            /// <summary>
            /// Counts ClearSelection calls; the tests expect exactly 1 after a pane loses its
            /// selection, so a second clear would show up as 2.
            /// </summary>
            public int Cleared { get; private set; }

            public void ClearSelection() => Cleared++;

            /// <summary>
            /// These members do nothing, so the view models can call them with no window behind
            /// them.
            /// </summary>
            public void Refresh() { }

            public void RefreshCVS() { }

            public void SetItemsSource() { }

            public void LoadState() { }

            public void SaveState() { }

            public void DetachContent() { }

            public void SetPane() { }
        }

        /// <summary>
        /// Holds the two anchorables the navigation controller fills, found by content ID; the
        /// tests read their Content and Title to see which pane view was docked.
        /// </summary>
        private sealed class TestDockView : IDockManagerView
        {
            public LayoutAnchorable Navigation { get; } = new LayoutAnchorable { ContentId = "NavigationPane" };

            public LayoutAnchorable Facets { get; } = new LayoutAnchorable { ContentId = "FacetPane" };

            public object DataContext { get; set; }

            /// <summary>
            /// Any other ID gives null, as only these two anchorables exist.
            /// </summary>
            public LayoutAnchorable FindLayoutAnchorable(string contentId) => new[] { Navigation, Facets }.FirstOrDefault(a => a.ContentId == contentId);

            /// <summary>
            /// Reports no hidden anchorable, so only the two visible ones are ever found.
            /// </summary>
            public LayoutAnchorable FindLayoutAnchorableHidden(string contentId) => null;

            public void SaveLayout() { }

            public void LoadLayout() { }

            public void SetTitle3DBook(string title) { }
        }

        private static GalrilorTestHost Host(TestSettings settings = null)
        {
            var host = new GalrilorTestHost(settings: settings);
            var batch = new CompositionBatch();
            // GetInterfaces lists inherited interfaces too; the shared base contracts IView and
            // IFacetPaneView are left out so each export answers one specific view contract.
            foreach (Type contract in typeof(TestPaneView).GetInterfaces().Where(t => t != typeof(IView) && t != typeof(IFacetPaneView)))
            {
                // MEF matches a typed import by this type-identity metadata as well as by contract
                // name, so without the entry the view models' view imports would not be met.
                var metadata = new Dictionary<string, object> { { CompositionConstants.ExportTypeIdentityMetadataName, AttributedModelServices.GetTypeIdentity(contract) } };
                // The factory runs when the export's value is first taken and the Export keeps
                // that value, so each contract gets its own TestPaneView; the authors and genres
                // panes never share a Cleared count.
                batch.AddExport(new Export(AttributedModelServices.GetContractName(contract), metadata, () => new TestPaneView()));
            }
            // One dock view serves every importer; tests cast the IDockManagerView they get back
            // to TestDockView to read its anchorables.
            batch.AddExportedValue<IDockManagerView>(new TestDockView());
            host.Container.Compose(batch);
            return host;
        }

        /// <summary>
        /// Emma and Persuasion by Austen, Dracula by Stoker; Romance is a genre of Fiction.
        /// </summary>
        private static void AddBooks(BookLibraryEntities entities)
        {
            // These entities are reused by several books, so each is one row counted twice:
            // Austen, Penguin and English each end at 2 books.
            var austen = new Author { LastName = "Austen", FirstName = "Jane" };
            var fiction = new Genre { Name = "Fiction" };
            var penguin = new Publisher { Name = "Penguin" };
            var english = new Tag { Name = "English" };
            // Dates every book 1 January of its year and returns the entity Books.Add gives back,
            // so a caller can set more on it.
            Book Book(string title, int year, Author author, Genre genre, Publisher publisher, Tag tag)
            {
                var book = new Book { Title = title, PublishDate = new DateTime(year, 1, 1), Publisher = publisher, BookFull = new BookFull() };
                book.Authors.Add(author);
                book.Genres.Add(genre);
                book.Tags.Add(tag);
                return entities.Books.Add(book);
            }
            // Only Emma gets a series, giving the single entry Classics (1); it is set before
            // SaveChanges, so it is saved with the rest.
            Book("Emma", 1815, austen, fiction, penguin, english).Series = new Series { Name = "Classics" };
            // Romance is a child of Fiction, so Fiction counts Emma, Dracula and, through Romance,
            // Persuasion: Fiction (3) with Romance (1) beneath it.
            Book("Persuasion", 1815, austen, new Genre { Name = "Romance", ParentGenre = fiction }, penguin, english);
            Book("Dracula", 1897, new Author { LastName = "Stoker", FirstName = "Bram" }, fiction, new Publisher { Name = "Norton" }, new Tag { Name = "Gothic" });
            entities.SaveChanges();
        }

        private static T Pane<T>(GalrilorTestHost host) where T : FacetPaneViewModel
        {
            var pane = host.Get<T>();
            pane.Refresh();
            return pane;
        }

        /// <summary>
        /// ShownEntries holds the entries as displayed, which for the authors pane includes the
        /// letter groups as well as the authors under them.
        /// </summary>
        private static string[] Captions(FacetPaneViewModel pane) => pane.ShownEntries.Select(e => e.Caption).ToArray();

        /// <summary>
        /// Sorted so the assertions do not depend on the order the selection lists its books in.
        /// </summary>
        private static string[] Titles(GalrilorTestHost host) => host.Get<SelectionService>().Books.Select(b => b.Title).OrderBy(t => t).ToArray();

        [Fact]
        public void EachPaneListsItsEntriesWithTheirNumbersOfBooks()
        {
            using (var host = Host())
            {
                AddBooks(host.Entities);

                var authors = Pane<AuthorsPaneViewModel>(host);
                // Authors are grouped under the first letter of the last name: Items holds A and
                // S, and the authors hang below them as Children.
                Assert.Equal(new[] { "A (2)", "S (1)" }, authors.Items.Select(e => e.Caption));
                Assert.Equal(new[] { "Austen, Jane (2)" }, authors.Items[0].Children.Select(e => e.Caption));
                var fiction = Assert.Single(Pane<GenresPaneViewModel>(host).Items);
                Assert.Equal("Fiction (3)", fiction.Caption);
                Assert.Equal("Romance (1)", Assert.Single(fiction.Children).Caption);
                Assert.Equal(new[] { "Norton (1)", "Penguin (2)" }, Captions(Pane<PublishersPaneViewModel>(host)));
                Assert.Equal(new[] { "Classics (1)" }, Captions(Pane<SeriesPaneViewModel>(host)));
                Assert.Equal(new[] { "English (2)", "Gothic (1)" }, Captions(Pane<TagsPaneViewModel>(host)));
                Assert.Equal(new[] { "1815 (2)", "1897 (1)" }, Captions(Pane<YearsPaneViewModel>(host)));
                // Index 3 of the queries pane is the query for books without a publisher; all
                // three books have one, so it counts 0.
                Assert.Equal("Without publisher (0)", Captions(Pane<QueriesPaneViewModel>(host))[3]);
            }
        }

        [Fact]
        public void SelectingAnEntryLeavesOnlyItsBooksAndClearsThePaneSelectedBefore()
        {
            using (var host = Host())
            {
                AddBooks(host.Entities);
                var genres = Pane<GenresPaneViewModel>(host);
                var authors = Pane<AuthorsPaneViewModel>(host);

                genres.SelectedEntry = genres.ShownEntries.Single(e => e.Name == "Romance");
                Assert.Equal(new[] { "Persuasion" }, Titles(host));

                // ShowBooks on another pane replaces the genre filter rather than narrowing it:
                // Dracula is not in Romance, yet it becomes the only book, and the genres pane
                // loses its selection and clears its view once.
                Assert.True(authors.ShowBooks(authors.ShownEntries.Single(e => e.Name == "Stoker, Bram")));
                Assert.Equal(new[] { "Dracula" }, Titles(host));
                Assert.Null(genres.SelectedEntry);
                Assert.Equal(1, ((TestPaneView)genres.View).Cleared);

                // Selecting the letter group A takes in the books of every author under it, here
                // both of Austen's.
                authors.SelectedEntry = authors.Items.Single(e => e.Name == "A");
                Assert.Equal(new[] { "Emma", "Persuasion" }, Titles(host));
            }
        }

        [Fact]
        public void TheFilterTextNarrowsAPaneAndTheSortButtonTurnsIt()
        {
            using (var host = Host())
            {
                AddBooks(host.Entities);
                var authors = Pane<AuthorsPaneViewModel>(host);
                // The lowercase text still matches Stoker, and the group S stays shown above the
                // matching author while A and its author drop out.
                authors.FilterText = "sto";
                Assert.Equal(new[] { "S (1)", "Stoker, Bram (1)" }, Captions(authors));

                var publishers = Pane<PublishersPaneViewModel>(host);
                // Turning the sort reverses the publisher order the first test sees.
                publishers.SortDescending = true;
                Assert.Equal(new[] { "Penguin (2)", "Norton (1)" }, Captions(publishers));
            }
        }

        [Fact]
        public void ResetFilterBringsBackAllBooksAndClearsThePane()
        {
            using (var host = Host())
            {
                AddBooks(host.Entities);
                var publishers = Pane<PublishersPaneViewModel>(host);
                publishers.SelectedEntry = publishers.Items.Single(e => e.Name == "Norton");
                Assert.Equal(new[] { "Dracula" }, Titles(host));

                // The filter is reset on the selection service, not on the pane, yet the pane
                // still drops its selection and clears its view once.
                host.Get<SelectionService>().Filter = null;

                Assert.Equal(3, Titles(host).Length);
                Assert.Null(publishers.SelectedEntry);
                Assert.Equal(1, ((TestPaneView)publishers.View).Cleared);
            }
        }

        [Fact]
        public void ADayWithNoBooksInTheHistoryEmptiesTheList()
        {
            using (var host = Host())
            {
                AddBooks(host.Entities);
                var history = Pane<HistoryPaneViewModel>(host);
                // All three books were saved during this test, so today keeps them all.
                history.SelectedDate = DateTime.Today;
                Assert.Equal(3, Titles(host).Length);

                // No book of this test can fall on the next day, so the list becomes empty.
                history.SelectedDate = DateTime.Today.AddDays(1);

                Assert.Empty(Titles(host));
            }
        }

        [Fact]
        public void TheActivePaneIsHandedToTheDockAndSurvivesARestartThroughTheSettings()
        {
            // Declared outside the first using so the second host can start on the same settings
            // object, which is how a restart is simulated.
            TestSettings settings;
            using (var host = Host())
            {
                AddBooks(host.Entities);
                settings = host.Settings;
                var controller = host.Get<NavigationController>();
                var dock = (TestDockView)host.Get<IDockManagerView>();
                // Run docks the navigation pane view into Navigation and, with no pane chosen
                // before, the authors pane view into Facets.
                controller.Run();
                Assert.Same(host.Get<NavigationPaneViewModel>().View, dock.Navigation.Content);
                Assert.Same(host.Get<AuthorsPaneViewModel>().View, dock.Facets.Content);

                host.Get<NavigationPaneViewModel>().ShowAnchorableView("Genres");
                Assert.Same(host.Get<GenresPaneViewModel>().View, dock.Facets.Content);
                Assert.Equal("Genres", dock.Facets.Title);
                Assert.Equal("Fiction (3)", host.Get<GenresPaneViewModel>().Items.Single().Caption);
                // Shuts down the navigation controller; the host's Dispose only shuts down the
                // entity controller.
                controller.Shutdown();
            }

            // The second host reopens the same library through LastOpenedDB and is expected to
            // dock the genres pane again.
            using (var host = Host(settings))
            {
                host.Get<NavigationController>().Run();
                Assert.Same(host.Get<GenresPaneViewModel>().View, ((TestDockView)host.Get<IDockManagerView>()).Facets.Content);
            }
        }

        [Fact]
        public void ALetterOfTheMainMenuShowsTheTitlesBeginningWithItUntilAnotherLibraryOpens()
        {
            using (var host = Host())
            {
                AddBooks(host.Entities);
                host.Get<NavigationController>().Run();

                // The TitleLetter command takes a char and keeps the titles beginning with it, so
                // D gives Dracula.
                host.Get<ShellService>().Commands["TitleLetter"].Execute('D');

                Assert.Equal(new[] { "Dracula" }, Titles(host));
                var letters = host.Get<FilterViewModel>();
                Assert.Same(letters.View, ((TestDockView)host.Get<IDockManagerView>()).Facets.Content);
                // The letters pane lists the first letters of all three titles, not only the
                // chosen one.
                Assert.Equal(new[] { "D (1)", "E (1)", "P (1)" }, Captions(letters));

                // A path in the same folder with no file yet, which TestQuestions hands to
                // OpenLibrary as the user's choice.
                host.Questions.FileToOpen = Path.Combine(host.Folder, "other.sdf");
                host.Get<EntityController>().OpenLibrary();
                Assert.Null(host.Get<SelectionService>().Filter);
                Assert.Empty(letters.Items);
            }
        }
    }
}
