using System;
using System.IO;

namespace MeltaDex.ReaderService.Common
{
    /// <summary>
    /// The reader's settings, shared by every open book for the life of the process.
    /// </summary>
    public static class SettingsController
    {
        /// <summary>
        /// True shows HTML books page by page (columns turned by script); false shows them as one
        /// scrolling document.
        /// </summary>
        public static bool IsHtml5 { get; set; }

        /// <summary>
        /// When true, the next chapter file that is prepared opens at CurrentPage instead of page 1.
        /// Preparing the file clears it.
        /// </summary>
        public static bool IsSetCurrentPage { get; set; }

        public static string CurrentPage { get; set; }

        public static bool IsOneColumn { get; set; } = true;

        /// <summary>
        /// When false, the book's own style sheets are left out of the chapter files.
        /// </summary>
        public static bool IsUseIternalCss { get; set; } = true;

        public static bool IsUseFonttype { get; set; }

        public static bool IsUseLineHeight { get; set; }

        public static bool IsUseTextAlignment { get; set; }

        /// <summary>
        /// "small", "medium" or "large".
        /// </summary>
        public static string LineHeight { get; set; } = "medium";

        /// <summary>
        /// "justify", "left", "center" or "right".
        /// </summary>
        public static string TextAlign { get; set; } = "justify";

        public static string Typeface { get; set; } = "Georgia";

        public static string[] Fonts { get; } =
        {
            "Georgia", "Times New Roman", "Cambria", "Arial", "Verdana", "Tahoma", "Segoe UI", "Calibri"
        };

        /// <summary>
        /// Browser zoom in percent; 100 is normal size.
        /// </summary>
        public static int TextZoom { get; set; } = 100;

        /// <summary>
        /// Layout of image books: 0 slider, 1 list, 2 flip.
        /// </summary>
        public static int ImageViewType { get; set; }

        public static ZoomType ZoomType { get; set; } = ZoomType.FitToWidth;

        /// <summary>
        /// Plays audio through the varispeed provider at Speed; read when a file is loaded.
        /// </summary>
        public static bool IsSpeedControl { get; set; }

        public static float Speed { get; set; } = 1f;

        /// <summary>
        /// Where the reading positions of the books are kept.
        /// </summary>
        public static string DataFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MeltaDex");

        /// <summary>
        /// Under this folder each archive book is unpacked into a folder of its own.
        /// </summary>
        public static string TempFolder { get; set; } = Path.Combine(Path.GetTempPath(), "MeltaDex");
    }
}
