using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class AuthorsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            var bookView = value as BookViewModel;
            
            // Authors are joined with commas and no space. Anything that is not a BookViewModel,
            // including null, and an empty or null list give an empty string.
            return (bookView?.BooksAuthors == null || bookView.BooksAuthors.Count == 0) ? "" :
                   string.Join(",", bookView.BooksAuthors.Select(ba=>ba.Author.Name));
        }

        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }

        

    }
}
