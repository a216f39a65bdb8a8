using System;
using System.Globalization;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
 /// Takes a Guid and returns Guid and its image, this is for setting image in the Back Cover ListView
 /// </summary>
 public class ThumbGuidConveter : IValueConverter
{
    #region IValueConverter Members

    /// <summary>
   /// Converts a value.
   /// </summary>
   /// <param name="value">The value.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="cultureInfo">The culture info.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo cultureInfo)
  {
    // Passes the value through unchanged; the caller receives the same object.
    return value;
  }

  /// <summary>
 /// Converts a value.
 /// </summary>
 /// <param name="value">The value that is produced by the binding target.</param>
 /// <param name="targetType">The type to convert to.</param>
 /// <param name="parameter">The converter parameter to use.</param>
 /// <param name="cultureInfo">The culture info.</param>
 /// <returns>
 /// A converted value.If the method returns null, the valid null value is used.
 /// </returns>
 public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo cultureInfo) => null;

    #endregion
}
}
