/*
 * Passes through the BookFile of a BookViewModel, or null for anything else.
 */
using System;
using System.Windows.Data;
using System.Windows;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class BookFileConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            var bookView = value as BookViewModel;
            if (bookView != null)
                return bookView.BookFile;
            else
                return null;
        }

        /// <summary>
        /// Value must be a bool or the cast throws; true gives Visible and false gives Hidden.
        /// </summary>
        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            bool bValue = (bool)value;
            return (bValue) ? Visibility.Visible :
              Visibility.Hidden;
        }
    }
}
