using System;
using System.Globalization;
using System.Windows.Data;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Domain;
using System.Linq;
using SoltaRia.GALRILOR.Resources;
using System.Collections.Generic;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
 /// Finds Number of times Given Tag Exists in a Book Collection
 /// </summary>
 public class TagCountConverter : IValueConverter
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
    // A value that is not a sequence of ITag throws on this cast.
    IEnumerable<ITag> tagCollection = (IEnumerable<ITag>)value;
    // A null tag list gives null.
    if (tagCollection == null) return null;
    int i = 0;
    // The sequence is enumerated twice, once here for Count and again in the loop.
    var CountArray = new object[tagCollection.Count()];
    foreach (ITag tagInstance in tagCollection)
    {
      // Each tag runs its own filter over the library.
      var bookCollection2 = LibraryLogic.FilterListByTag(tagInstance);
      // Both a null result and an empty result give the empty label.
      if (bookCollection2 == null)
        CountArray[i] = "خالی ( عدد 0 )";
      else if (bookCollection2.Count() == 0)
        CountArray[i] = "خالی ( عدد 0 )";
      else
        CountArray[i] = tagInstance.FName + " ( عدد آثار: " + MyCommonConverter.ConvertNumbersToPersian(bookCollection2.Count().ToString()) + " )";

      i++;
    }
    // The array keeps the tag order.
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
