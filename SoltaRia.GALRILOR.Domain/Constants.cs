/*
 * Shared constants: regex patterns for spotting ISBN-13 and ISBN-10 numbers, plus file paths built
 * when the class first initializes. Most paths sit in a fixed folder under the user's roaming
 * application data, and the others sit next to the running executable.
 */
using System.IO;

namespace SoltaRia.GALRILOR.Domain
{
    public static class Constants
    {
        /// <summary>
        /// Matches "978" followed by ten more digits, each digit optionally followed by a hyphen or
        /// space, so 13 digits in total.
        /// </summary>
        public const string REGEX_ISBN13 = @"(978[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?)";
        /// <summary>
        /// Captures each of the ten characters in its own group. The last one may be a digit or an
        /// X-like check character.
        /// </summary>
        public const string REGEX_ISBN10 = @"(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?([0-9xXХ])";

        public static string AEMDATA_PATH = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), @"Torlafen.NetSoft\Torlafen Ebooks Manager");
        public static string AEMWEBSERVER_PATH = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), @"Torlafen.NetSoft\Torlafen Ebooks Manager\WebServer");
        public static string PLUGINS_PATH = Path.Combine(AEMDATA_PATH, "Plugins.dll");
        public static string PLUGINS_PATH_UPD = Path.Combine(AEMDATA_PATH, "Plugins.dll.upd");
        public static string PLUGINS_PATH_BCK = Path.Combine(AEMDATA_PATH, "Plugins.dll.bck");
        public static string LOG_PATH = Path.Combine(AEMDATA_PATH, "galrilor.log");
        public static string LICENSE_PATH = Path.Combine(AEMDATA_PATH, "galrilor.license");
        /// <summary>
        /// Resolved against the application's base directory rather than the data folder.
        /// </summary>
        public static string LOCAL_LICENSE_PATH = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "galrilor.license");
        public static string KindleGen_PATH = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "kindlegen.exe");
        public static string OPDSCatalogs_PATH = Path.Combine(AEMDATA_PATH, "opds.xml");
        public static string MeltaDex_PATH = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MeltaDexInternal.exe");
    }
}
