using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The languages of the program by the number the settings keep (Settings.SelectedLanguage).
    /// </summary>
    public static class LanguageSettings
    {
        /// <summary>
        /// Sets the culture of the thread to the language, and returns its two-letter code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SetLanguage(int language)
        {
            // Any value other than 0 to 3 falls back to en-US.
            switch (language)
            {
                case 0:
                    return SetCulture("en-US");
                case 1:
                    return SetCulture("ru-RU");
                case 2:
                    return SetCulture("de-DE");
                case 3:
                    return SetCulture("fr-FR");
                default:
                    return SetCulture("en-US");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SetCulture(string name)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
            // The two-letter code, e.g. "ru" for ru-RU.
            return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
