using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation
{
    /// <summary>
    /// The program's languages: the resources follow the user interface culture that
    /// App.SetLanguage sets.
    /// </summary>
    public static class Lenguages
    {
        public static void Load()
        {
            Strings.Culture = null;
            SoltaRia.GALRILOR.Applications.Properties.Resources.Culture = null;
        }
    }

    /// <summary>
    /// Texts of the error log.
    /// </summary>
    public static class Language
    {
        public static class Notification
        {
            public const string CurrentNotReady = "The operation could not be completed";

            public const string Error = "Error";
        }
    }

    /// <summary>
    /// Writes a message to the program's log file.
    /// </summary>
    public static class LogUntil
    {
        public static void WriteLog(string message)
        {
            App.Logger.Error(message);
        }
    }
}
