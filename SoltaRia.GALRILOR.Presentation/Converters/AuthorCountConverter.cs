/*
 * A WPF binding converter that discards its input and shows an empty string, while converting back
 * returns the bound value as text.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class AuthorCountConverter : IValueConverter
    {
        /// <summary>
        /// Always returns an empty string, whatever it is given.
        /// </summary>
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }

        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
        
            // A null value throws here, because ToString is called on it directly.
            return value.ToString();
        }

        

    }
}
