using System;
using System.Globalization;

namespace SoltaRia.GALRILOR.Domain.Common
{
    /// <summary>
    /// Formats a number of bytes with the "fs" format as a size text: 512 bytes, 1.5 KB, 2.25 MB,
    /// 1.1 GB. Any other format is handed to the value itself.
    /// </summary>
    public class FileSizeFormatProvider : IFormatProvider, ICustomFormatter
    {
        private static readonly string[] units = { "KB", "MB", "GB", "TB" };

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (format != "fs" || arg == null || arg is string || !(arg is IConvertible))
            {
                return arg is IFormattable formattable ? formattable.ToString(format, CultureInfo.CurrentCulture) : arg?.ToString() ?? string.Empty;
            }

            decimal size = Convert.ToDecimal(arg, CultureInfo.InvariantCulture);
            if (Math.Abs(size) < 1024)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} bytes", size);
            }

            int unit = -1;
            while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return string.Format(CultureInfo.CurrentCulture, "{0:0.##} {1}", size, units[unit]);
        }
    }
}
