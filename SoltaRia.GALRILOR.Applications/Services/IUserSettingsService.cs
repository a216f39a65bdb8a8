namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The user's settings of the program.
    /// </summary>
    public interface IUserSettingsService
    {
        string LastOpenedDB { get; set; }

        void Save();

        bool IsAutoUpdate { get; set; }

        string Custom1 { get; set; }

        string Custom2 { get; set; }

        string Custom3 { get; set; }

        string Custom4 { get; set; }

        string Custom5 { get; set; }
    }
}
