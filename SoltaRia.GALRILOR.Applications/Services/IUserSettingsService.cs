using System.Collections.Specialized;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The user's settings of the program.
    /// </summary>
    public interface IUserSettingsService
    {
        string LastOpenedDB { get; set; }

        void Save();

        ViewMode SelectedViewMode { get; set; }

        string HTMLExportFolder { get; set; }

        bool HTMLIsViewResult { get; set; }

        bool HTMLIsDetailed { get; set; }

        int HTMLBooksCount { get; set; }

        string HTMLIndex { get; set; }

        bool HTMLIsPagedbyPage { get; set; }

        StringCollection RenamingFilesTemplates { get; set; }

        StringCollection Extension { get; set; }

        StringCollection ExtensionChecked { get; set; }

        bool IsGroupScanBooks { get; set; }

        string BookWindowPosition { get; set; }

        bool IsAutoUpdate { get; set; }

        string Custom1 { get; set; }

        string Custom2 { get; set; }

        string Custom3 { get; set; }

        string Custom4 { get; set; }

        string Custom5 { get; set; }

        /// <summary>
        /// The number of the facet pane shown last (from 1); 0 when none was kept.
        /// </summary>
        int PaneActivated { get; set; }

        string WebSearchService { get; }

        bool IsAmazonLargeImage { get; }

        bool IsGetSubjects { get; }

        bool IsGetTags { get; }

        string EbookFolder { get; }

        bool IsOPDSSaveCover { get; set; }

        /// <summary>
        /// A transfer option of the web dialogs by its name (Transfer_ratetitle, Transfer_Split ...).
        /// </summary>
        bool this[string transferOption] { get; set; }

        /// <summary>
        /// The folders front covers from the web are saved into.
        /// </summary>
        string[] TransferFrontCoverFolder { get; set; }
    }
}
