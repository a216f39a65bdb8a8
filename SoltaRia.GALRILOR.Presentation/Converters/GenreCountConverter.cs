using System;
using System.Globalization;
using System.Windows.Data;
using SoltaRia.GALRILOR.Domain;
using System.Linq;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
 /// Finds NUmber of times Given Genre exists in a bookCollection
 /// </summary>
 public class GenreCountConverter : IValueConverter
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
    // The value must be a BookCollectionBase; a null value throws on Count.
    BookCollectionBase bookCollection = (BookCollectionBase)value;
    // An empty collection gives null rather than an empty array.
    if (bookCollection.Count == 0) return null;
    int i = 0;
    var CountArray = new object[bookCollection.Count];
    foreach (Book genreInstance in bookCollection)
    {
      // Counts entries sharing this entry's Guid, so each row gets at least 1; the empty-label
      // branch is not reached from this query.
      var bookCollection2 = bookCollection.Where(b => b.Guid == genreInstance.Guid);
      if (bookCollection2.Count() == 0)
        CountArray[i] = "خالی ( عدد 0 )";
      else
        CountArray[i] = genreInstance.Title + " ( عدد آثار: " + MyCommonConverter.ConvertNumbersToPersian(bookCollection2.Count().ToString()) + " )";

      i++;
    }
    // The array keeps the collection order, one label per entry.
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
