using System;
using System.Linq;
using SoltaRia.GALRILOR.Applications.ViewModels;

namespace SoltaRia.GALRILOR.Applications
{
    /// <summary>
    /// The file manager's part of the program's helpers: its pattern as a list of
    /// comma-separated entries, and the tab it was left on.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// The tab of the file manager when it was last closed, for its next opening.
        /// </summary>
        public static SelectedTabView SelectedTabView { get; set; }

        public static string[] ConvertStringToList(string text)
        {
            return (text ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        public static string CvsToString(string[] list)
        {
            return string.Join(", ", list);
        }
    }
}
