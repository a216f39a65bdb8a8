namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The user's settings of the program.
    /// </summary>
    public interface IUserSettingsService
    {
        string LastOpenedDB { get; set; }

        void Save();

        /// <summary>
        /// The number of the facet pane shown last (from 1); 0 when none was kept.
        /// </summary>
        int PaneActivated { get; set; }
    }
}
