using System.IO;
using System.Linq;

namespace MeltaDex.Core.Helpers
{
    public static class StringHelper
    {
        private static readonly char[] InvalidChars = Path.GetInvalidFileNameChars().Union("<>:\"/\\|?*").ToArray();

        /// <summary>
        /// Replaces every character a Windows file name cannot hold by "_", so "A: B?" gives
        /// "A_ B_". Null gives an empty name.
        /// </summary>
        public static string SanitizeFileName(string name)
        {
            return new string((name ?? string.Empty).Select(c => InvalidChars.Contains(c) ? '_' : c).ToArray()).Trim();
        }
    }
}
