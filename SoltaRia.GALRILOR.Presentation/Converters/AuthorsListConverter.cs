/*
 * Joins the display names of a list of book-author links into one comma-separated string for
 * binding, skipping links with no author. ConvertBack only returns the value's ToString().
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using SoltaRia.GALRILOR.Domain;


namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class AuthorsListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be an IList of BooksAuthors. Anything else, like null, counts as no
            // authors.
            var booksAuthors = value as IList<BooksAuthors> ?? new List<BooksAuthors>();
            // Each author is appended with a trailing comma, which the return then trims; for
            // example two authors "A" and "B" build "A,B," and give "A,B".
            string authorsList="";
            foreach (var item in booksAuthors)
            {
                // A null entry in the list, rather than a null Author, throws here.
                if (item.Author!=null)
                    authorsList+=item.Author.ToString() +",";
            }
            return !string.IsNullOrEmpty(authorsList)? authorsList.Substring(0, authorsList.Length - 1):"";
           
        }

        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }
    }
}
