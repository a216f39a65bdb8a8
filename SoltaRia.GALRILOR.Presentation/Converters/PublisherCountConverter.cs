namespace SoltaRia.GALRILOR.Presentation.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using SoltaRia.GALRILOR.Domain;

    /// <summary>
    /// Räknar förlagets böcker för visningen
    /// </summary>
    public class PublisherCountConverter : IValueConverter
    {
        /// <summary>
        /// Konverterar ett förlag till antalet böcker som inte är borttagna.
        /// </summary>
        /// <param name="value">A publisher or a name.</param>
        /// <param name="targetType">The type the conversion result should have</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">this culture.</param>
        /// <returns>
        /// The name, the number of books that are not removed, or null.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // A non-empty string is shown unchanged, so the same converter serves both a name and
            // a publisher binding; an empty string falls through and yields null.
            string name = value as String;

            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            var publisher = value as Publisher;

            // Any other type gives null rather than throwing.
            if (publisher == null)
            {
                return null;
            }

            // Only books not removed are counted, e.g. five books with two removed shows 3. The
            // result is an int, not a string.
            return publisher.Books.Count(b => !b.IsRemoved);
        }

        /// <summary>
        /// Not used.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">this culture.</param>
        /// <returns>null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
