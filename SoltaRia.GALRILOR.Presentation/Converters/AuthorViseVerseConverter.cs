namespace SoltaRia.GALRILOR.Presentation.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using SoltaRia.GALRILOR.Domain;

    /// <summary>
    /// Filtrerar bort borttagna författare för visningen
    /// </summary>
    public class AuthorViseVerseConverter : IValueConverter
    {
        /// <summary>
        /// Konverterar en samling författare till de som inte är borttagna.
        /// </summary>
        /// <param name="value">The author collection.</param>
        /// <param name="targetType">The type the conversion result should have</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="cultureInfo">this IFormatProvider.</param>
        /// <returns>
        /// The authors that are not removed, or null.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // WPF may pass null while a binding is still resolving; null is returned so the target
            // shows nothing.
            if (value == null)
            {
                return null;
            }

            // Throws InvalidCastException unless the bound value is an ICollection of Author. A
            // new list is built on every conversion, so later changes to the source collection are
            // not seen until the binding updates again.
            return ((ICollection<Author>)value).Where(a => !a.IsRemoved).ToList<Author>();
        }

        /// <summary>
        /// Not used.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="cultureInfo">this culture.</param>
        /// <returns>null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            return null;
        }
    }
}
