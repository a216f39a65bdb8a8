using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using SoltaRia.GALRILOR.Domain;


namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class BookFilesListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be an IList of BookFile; anything else, like null, counts as no files.
            // Null entries in the list throw on ToString.
            var booksFiles = value as IList<BookFile> ?? new List<BookFile>();
            string bookFilesList="";
            foreach (var item in booksFiles)
            {
                bookFilesList+=item.ToString() +",";
            }
            // Removes the trailing comma. An empty list gives an empty string.
            return !string.IsNullOrEmpty(bookFilesList)? bookFilesList.Substring(0, bookFilesList.Length - 1):"";
           
        }

        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }
    }
}
