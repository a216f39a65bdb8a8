/*
 * Counts the library's books by genre, publisher, year, author or series. The books and their
 * relations are loaded once, when the window is created, and each report regroups that list in
 * memory, so changes made to the library later are not reflected in an open window. The window
 * switches reports through ShowReportCommand with the report's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.Entity;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The reports of the statistics window: what the library's books are counted by.
    /// </summary>
    public enum StatisticsReport
    {
        Genres,
        Publishers,
        Years,
        Authors,
        Series
    }

    /// <summary>
    /// The library's statistics: its books counted by the report chosen, the largest first.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class StatisticsViewModel : ViewModel<IStatisticsView>
    {
        /// <summary>
        /// Loaded by the constructor; every report reads only this list.
        /// </summary>
        private readonly List<Book> books;
        private StatisticsReport report;
        private IReadOnlyList<KeyValuePair<string, int>> items;

        [ImportingConstructor]
        public StatisticsViewModel(IStatisticsView view, IEntityService entityService) : base(view)
        {
            books = entityService.Entities.Books.Include(b => b.Genres).Include(b => b.Authors).Include(b => b.Publisher).Include(b => b.Series).ToList();
            // The parameter must be the exact name of a StatisticsReport member as a string;
            // Enum.Parse throws on anything else.
            ShowReportCommand = new DelegateCommand(p => ShowReport((StatisticsReport)Enum.Parse(typeof(StatisticsReport), (string)p)));
            // Genres is the report shown first.
            ShowReport(StatisticsReport.Genres);
        }

        public ICommand ShowReportCommand { get; }

        public StatisticsReport Report
        {
            get { return report; }
            private set { SetProperty(ref report, value); }
        }

        /// <summary>
        /// The number of books of each genre, publisher ... of the report; books without one
        /// are not counted.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, int>> Items
        {
            get { return items; }
            private set { SetProperty(ref items, value); }
        }

        public void ShowReport(StatisticsReport report)
        {
            Report = report;
            // A book adds one key per genre or author and at most one per publisher, year or
            // series; null and empty keys are dropped. Example: books with genres {Drama, Poetry}
            // and {Drama} give Drama 2, then Poetry 1; equal counts are sorted by name.
            Items = books.SelectMany(b => GetKeys(b, report)).Where(k => !string.IsNullOrEmpty(k))
                .GroupBy(k => k).Select(g => new KeyValuePair<string, int>(g.Key, g.Count()))
                .OrderByDescending(p => p.Value).ThenBy(p => p.Key).ToList();
        }

        private static IEnumerable<string> GetKeys(Book book, StatisticsReport report)
        {
            switch (report)
            {
                case StatisticsReport.Genres: return book.Genres.Select(g => g.Name);
                case StatisticsReport.Publishers: return new[] { book.Publisher?.Name };
                // The year of PublishDate as text; a book without a date gives null and is left
                // out.
                case StatisticsReport.Years: return new[] { book.PublishDate?.Year.ToString() };
                case StatisticsReport.Authors: return book.Authors.Select(a => a.Name);
                // The default branch serves Series.
                default: return new[] { book.Series?.Name };
            }
        }
    }
}
