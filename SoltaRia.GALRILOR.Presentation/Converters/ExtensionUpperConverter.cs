/*
 * A WPF binding converter that turns a bound string into upper case. Converting back returns the
 * value's text unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class ExtensionUpperConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value, or one that is not a string, gives null.
            string extension = value as string;
            // ToUpper uses the current thread's culture, not the culture argument. For example,
            // "epub" becomes "EPUB".
            return extension?.ToUpper();
        }

        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }
    }
}
