/*
 * A WPF binding converter that reads RowNumber from a bound BookViewModel for display. Converting
 * back returns the value as text.
 */
using System;
using System.Windows.Data;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class RowNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything other than a BookViewModel makes reading RowNumber throw.
            var bookView = value as BookViewModel;
            return bookView.RowNumber;
        }

        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // This returns a string rather than a RowNumber value, so a two-way binding receives
            // text back.
            return value.ToString();
        }

      

    }
}
