/*
 * Joins the names of a list of categories into one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using SoltaRia.GALRILOR.Domain;


namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class GenresListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be an IList of Category. Anything else, like null, counts as no genres.
            var genres = value as IList<Category> ?? new List<Category>();
            string authorsList="";
            foreach (var item in genres)
            {
                // Each name gets a trailing comma that the return trims, so "A" and "B" give
                // "A,B". A null entry throws.
                authorsList+=item.Name +",";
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
