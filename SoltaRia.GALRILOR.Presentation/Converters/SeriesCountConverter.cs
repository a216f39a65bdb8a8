using System;
using System.Globalization;
using System.Windows.Data;
using SoltaRia.GALRILOR.Domain;
using System.Linq;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
  /// Builds one count label per entry; the logic matches the genre count converter.
  /// </summary>
  public class SeriesCountConverter : IValueConverter
{
    #region IValueConverter Members

    /// <summary>
   /// Converts a value.
   /// </summary>
   /// <param name="value">The value.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="culture">The culture.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture)
  {
    // A null value throws on Count here.
    BookCollectionBase bookCollection = (BookCollectionBase)value;
    // An empty collection gives null.
    if (bookCollection.Count == 0) return null;
    int i = 0;
    var CountArray = new object[bookCollection.Count];
    foreach (Book genreInstance in bookCollection)
    {
      // Matches by Guid within the same collection, so every count is at least 1.
      var bookCollection2 = bookCollection.Where(b => b.Guid == genreInstance.Guid);
      if (bookCollection2.Count() == 0)
        CountArray[i] = "خالی ( عدد 0 )";
      else
        CountArray[i] = genreInstance.Title + " ( عدد آثار: " + MyCommonConverter.ConvertNumbersToPersian(bookCollection2.Count().ToString()) + " )";

      i++;
    }
    // Labels stay in the collection's order.
    return CountArray;
  }

  /// <summary>
 /// Converts a value.
 /// </summary>
 /// <param name="value">The value that is produced by the binding target.</param>
 /// <param name="targetType">The type to convert to.</param>
 /// <param name="parameter">The converter parameter to use.</param>
 /// <param name="culture">The culture to use in the converter.</param>
 /// <returns>
 /// A converted value.If the method returns null, the valid null value is used.
 /// </returns>
 public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo culture)
  {
    return null;
  }

  #endregion
}
}
