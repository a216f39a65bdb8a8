/*
 * Builds a label that ends in the fixed text "AuthorsList", putting any given text on the line
 * before it.
 */
using System;
using System.Windows.Data;
using System.Windows;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class AuthorsNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-null value that is not a string becomes null through "as", so the result is
            // "\r\nAuthorsList".
            return (value==null)?"AuthorsList": (value as string) + "\r\n" + "AuthorsList";
        }

        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }
    }
}
