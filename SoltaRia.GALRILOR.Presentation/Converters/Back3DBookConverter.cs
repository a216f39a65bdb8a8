/*
 * Passes through the Back3DBook of a BookControl, or null for anything else.
 */
using System;
using System.Windows.Data;
using System.Windows;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Presentation.Views;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class Back3DBookConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            var bookControl = value as BookControl;
            if (bookControl != null)
                return bookControl.Back3DBook;
            else
                return null;
        }

        /// <summary>
        /// ConvertBack unboxes value as bool, so any other type throws, and maps true to Visible
        /// and false to Hidden.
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
