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

        string WebSearchService { get; }

        bool IsAmazonLargeImage { get; }

        bool IsGetSubjects { get; }

        bool IsGetTags { get; }

        string EbookFolder { get; }

        bool IsOPDSSaveCover { get; set; }
    }
}
