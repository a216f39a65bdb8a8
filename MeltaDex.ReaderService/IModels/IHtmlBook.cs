namespace MeltaDex.ReaderService.IModels
{
    /// <summary>
    /// A book made of HTML content files, read in spine order.
    /// </summary>
    public interface IHtmlBook : IBaseBook
    {
        /// <summary>
        /// The saved content index, 0 when none was saved.
        /// </summary>
        int CurrentPosition { get; }

        /// <summary>
        /// Writes the content file prepared with the current settings and returns its full path.
        /// </summary>
        string GetCurrentContentFilePath(int index);

        /// <summary>
        /// The content index of a source or full path (an anchor is ignored), or -1.
        /// </summary>
        int GetContentIndex(string path);

        /// <summary>
        /// The prepared file of the saved position, or null when none was saved. The saved page
        /// becomes SettingsController.CurrentPage.
        /// </summary>
        string GetTextPosition();

        void SetTextPosition(int index, int page);

        /// <summary>
        /// The first chapter that starts in the content file of the path, or null.
        /// </summary>
        IBookChapter GetChapterFromTableOfContents(string path);
    }
}
