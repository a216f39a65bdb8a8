using System;
using System.IO;

namespace Kindlian.Helpers
{
    /// <summary>
    /// Where Kindlian keeps its files: the library database, the OPDS catalogs and the books.
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// The folder that holds them all; the user's application data folder by default.
        /// </summary>
        public static string KindlianDirectory { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Kindlian");

        public static string DatabasePath => Path.Combine(KindlianDirectory, "Kindlian.db");

        public static string OPDSPath => Path.Combine(KindlianDirectory, "opds.xml");

        public static string KindlianBookDirectory => Path.Combine(KindlianDirectory, "Books");
    }
}
